/*
 * A pop-up where the player picks the consort used by the intimacy activity. On show it takes a
 * close callback as its parameter and looks up the consort id stored in the account settings. It
 * then builds one pooled entry per owned consort, with that stored consort first and the rest
 * sorted. Tapping an entry moves the selection marker, resolves a hero for that consort, and
 * refreshes the name, intimacy, charm, crown icon, body display and hero icon. The choose button
 * writes the pick back to the account settings and rolls the UI back, and hiding returns entries
 * to the pool and runs the close callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using ALPackage;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// Returns a new GUIWndIntimacyConsortSelect, passing asset path, object name and layer through
	/// unchanged.
	/// </summary>
	public class GUIWndIntimacyConsortSelect_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndIntimacyConsortSelect(_assetPath, _objName, _layer);
		}
	}

    public class GUIWndIntimacyConsortSelect : NPGGUIWndCustom
    {
		public TextEx texConsortName;
		public UnityEngine.UI.Image imgConsortPos;
		public TextEx texIntimacy;
		public GameObject btnHero;
		public GameObject btnChoose;
		public FENTEDOR.CustomUI.GUIMonoSkin prefabConsortItem;
		public RectTransform prefabParent;
		public GGUIMonoCommonBodyTdShow monoTdShow;
		public TextEx texHeroName;
		public UnityEngine.UI.Image imgHeroIcon;
		public TextEx texCharm;

		/// <summary>
		/// Pool of list entries: entries are popped in _refreshConsortList and pushed back on hide
		/// and on discard.
		/// </summary>
		private GUIIntimacyConsortItemWndCache _m_cacheConsortItem = null;
		/// <summary>
		/// Consort whose id is stored in the account settings. It is listed first with its dispatch
		/// marker on, and the choose button is hidden while it is the selected one.
		/// </summary>
		private ConsortInfo _m_curGivingConsortInfo = null;
		private ConsortInfo _m_curSelectConsortInfo = null;
		private HeroInfo _m_curHeroInfo = null;

		private GuiWndSprite _m_wConsortPosWnd = null;
		private List<GUIWndIntimacyConsortItem> _m_lConsortWndItemList = null;
		private List<ConsortInfo> _m_lConsortInfoList = null;
		/// <summary>
		/// Entry currently showing the selection marker, kept so the next selection can clear it.
		/// </summary>
		private GUIWndIntimacyConsortItem _m_lastSelectWnd = null;

		private GGUIWndCommonBodyTdShow _m_wBodyAndBGWnd = null;
		private GuiWndSprite _m_wHeroIconWnd = null;

		/// <summary>
		/// Close callback taken from the show parameter; it is invoked on hide and on discard, and
		/// cleared on reset.
		/// </summary>
		private System.Action _m_aOnClose = null;

		public GUIWndIntimacyConsortSelect(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.POP_WND_1) :
		base(_monoAssetPath, _monoObjName, _layer)
		{
			
		}

		protected override void _onShowWnd(object _customParam)
		{
			// Hide discards the pool and nulls it, so after the first show the pool is rebuilt
			// here each time the window reopens.
			if(_m_cacheConsortItem == null)
			{
				_m_cacheConsortItem = new GUIIntimacyConsortItemWndCache(3, 100);
				_m_cacheConsortItem.init(prefabConsortItem);
			}

			// Parameters are read before refreshing because the list order and the dispatch marker
			// depend on the stored consort.
			_setParam(_customParam);

			_refreshWnd();
		}

		protected override void _onHideWndMG()
		{
			// Entries go back to the pool before the pool itself is discarded.
			if(_m_lConsortWndItemList != null)
			{
				for(int i = 0; i < _m_lConsortWndItemList.Count; i++)
				{
					_m_cacheConsortItem.pushBackCacheItem(_m_lConsortWndItemList[i]);
				}
				_m_lConsortWndItemList.Clear();
			}
			if(_m_cacheConsortItem != null)
			{
				_m_cacheConsortItem.discard();
			}
			_m_cacheConsortItem = null;

			if(null != _m_wBodyAndBGWnd)
			{
				_m_wBodyAndBGWnd.hideWnd();
			}

			// Clearing the selection lets _onClickWnd select the first entry again on the next
			// show; otherwise its same-id check would skip that entry and leave no selection
			// marker.
			_m_lastSelectWnd = null;
			_m_curSelectConsortInfo = null;

			_m_lConsortInfoList.Clear();

			if(_m_aOnClose != null)
			{
				_m_aOnClose();
			}
		}

		protected override void _onReset()
		{
			if(null != _m_wConsortPosWnd)
			{
				_m_wConsortPosWnd.discardTexture();
			}

			if(null != _m_wBodyAndBGWnd)
			{
				_m_wBodyAndBGWnd.resetWnd();
			}

			if(null != _m_wHeroIconWnd)
			{
				_m_wHeroIconWnd.discardTexture();
			}

			_m_aOnClose = null;
		}

		/// <summary>
		/// Unlike hide, this also drops the entry list, tears down the sprite and body wrappers,
		/// and unbinds both buttons.
		/// </summary>
		protected override void _onDiscard()
		{
			if(null != _m_wConsortPosWnd)
			{
				_m_wConsortPosWnd.discard();
			}
			_m_wConsortPosWnd = null;

			if(_m_lConsortWndItemList != null)
			{
				for(int i = 0; i < _m_lConsortWndItemList.Count; i++)
				{
					_m_cacheConsortItem.pushBackCacheItem(_m_lConsortWndItemList[i]);
				}
				_m_lConsortWndItemList.Clear();
				_m_lConsortWndItemList = null;
			}
			if(_m_cacheConsortItem != null)
			{
				_m_cacheConsortItem.discard();
			}
			_m_cacheConsortItem = null;

			if(null != _m_wBodyAndBGWnd)
			{
				_m_wBodyAndBGWnd.discard();
			}
			_m_wBodyAndBGWnd = null;

			if(null != _m_wHeroIconWnd)
			{
				_m_wHeroIconWnd.discard();
			}
			_m_wHeroIconWnd = null;

			_m_lConsortInfoList.Clear();

			if(_m_aOnClose != null)
			{
				_m_aOnClose();
			}

			ALUGUICommon.uncombineBtnClick(btnHero, _onClickHeroInfo);
			ALUGUICommon.uncombineBtnClick(btnChoose, _onClickChooseConsort);
		}

		protected override void _onWndInitDoneMG()
		{
			base._onWndInitDoneMG();
			texConsortName = wnd.GetSingleProperty("texConsortName") as TextEx;
			imgConsortPos = wnd.GetSingleProperty("imgConsortPos") as UnityEngine.UI.Image;
			texIntimacy = wnd.GetSingleProperty("texIntimacy") as TextEx;
			btnHero = wnd.GetSingleProperty("btnHero") as GameObject;
			btnChoose = wnd.GetSingleProperty("btnChoose") as GameObject;
			prefabConsortItem = wnd.GetSingleProperty("prefabConsortItem") as FENTEDOR.CustomUI.GUIMonoSkin;
			prefabParent = wnd.GetSingleProperty("prefabParent") as RectTransform;
			monoTdShow = wnd.GetSingleProperty("monoTdShow") as GGUIMonoCommonBodyTdShow;
			texHeroName = wnd.GetSingleProperty("texHeroName") as TextEx;
			imgHeroIcon = wnd.GetSingleProperty("imgHeroIcon") as UnityEngine.UI.Image;
			texCharm = wnd.GetSingleProperty("texCharm") as TextEx;

			// Both lists are created once here, and later code clears them rather than
			// reallocating.
			_m_lConsortInfoList = new List<ConsortInfo>();
			_m_lConsortWndItemList = new List<GUIWndIntimacyConsortItem>();

			if(imgHeroIcon != null)
			{
				_m_wHeroIconWnd = new GuiWndSprite(imgHeroIcon);
			}

			if(null != monoTdShow)
			{
				_m_wBodyAndBGWnd = new GGUIWndCommonBodyTdShow(monoTdShow);
			}

			_m_cacheConsortItem = new GUIIntimacyConsortItemWndCache(3, 100);
			_m_cacheConsortItem.init(prefabConsortItem);

			if(imgConsortPos != null)
			{
				_m_wConsortPosWnd = new GuiWndSprite(imgConsortPos);
			}

			_m_aOnClose = null;

			MGUtil.combineBtnClick(btnHero, _onClickHeroInfo, false);
			MGUtil.combineBtnClick(btnChoose, _onClickChooseConsort, false);
		}

		private void _setParam(object _customParam)
		{
			// The parameter is expected to be a System.Action or null; any other type throws
			// InvalidCastException here. The callback is kept even when the intimacy component is
			// not initialised, but in that case the stored consort is not looked up.
			_m_aOnClose = (System.Action)_customParam;

			if(!ModelUtil.intimacyComponent.isInited)
			{
				return;
			}

			if(null != HotfixAccountSettingMgr.instance.hotfixAccountSetting)
			{
				_m_curGivingConsortInfo = NPPlayer.instance.consortComp.getConsortInfo(HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId);
			}
			else
			{
				_m_curGivingConsortInfo = null;
			}
		}

		/// <summary>
		/// Nothing is built until the intimacy component is initialised. Selecting the first entry
		/// inside _refreshConsortList already refreshes the detail panel and hero icon, so the two
		/// calls after it repeat that work for the same selection.
		/// </summary>
		private void _refreshWnd()
		{
			if(!ModelUtil.intimacyComponent.isInited)
			{
				return;
			}

			_refreshConsortList();

			_refreshConsortShowInfo();

			_refreshHeroIcon();
		}

		/// <summary>
		/// The stored consort comes first, followed by every other owned consort ordered by
		/// sortConsort. The stored consort is excluded from the sort by id so it appears only once.
		/// For example, a stored id 7 with owned ids 5, 7 and 9 gives 7, then 5 and 9 in sorted
		/// order. Each entry is popped from the pool, parented under prefabParent at zero local
		/// position and unit scale, unselected and filled. The first entry is then selected, which
		/// fills the detail panel.
		/// </summary>
		private void _refreshConsortList()
		{
			List<ConsortInfo> tempList = new List<ConsortInfo>();
			List<System.Object> tempSortList = new List<System.Object>();

			_m_lConsortInfoList.Clear();

			NPPlayer.instance.consortComp.addRangeToList(tempList);

			if(_m_curGivingConsortInfo != null)
			{
				_m_lConsortInfoList.Add(_m_curGivingConsortInfo);
			}
			for(int i = 0; i < tempList.Count; i++)
			{
				if(_m_curGivingConsortInfo == null || _m_curGivingConsortInfo.id != tempList[i].id)
				{
					tempSortList.Add(tempList[i]);
				}
			}
			
			tempSortList.Sort(sortConsort);

			for(int i = 0; i < tempSortList.Count; i++)
			{
				_m_lConsortInfoList.Add((ConsortInfo)tempSortList[i]);
			}

			ConsortInfo consortInfo = null;
			for(int i = 0; i < _m_lConsortInfoList.Count; i++)
			{
				consortInfo = _m_lConsortInfoList[i];
			
				GUIWndIntimacyConsortItem tmpWnd = _m_cacheConsortItem.popItem();
				_m_lConsortWndItemList.Add(tmpWnd);
				tmpWnd.rectTransform.SetParent(prefabParent);
				tmpWnd.rectTransform.localPosition = Vector3.zero;
				tmpWnd.rectTransform.localScale = Vector3.one;
				tmpWnd.showWnd();

				tmpWnd.setSelect(false);

				// The dispatch marker is on only for the entry whose id matches the stored
				// consort.
				tmpWnd.setInfo(consortInfo, _m_curGivingConsortInfo != null && consortInfo.id == _m_curGivingConsortInfo.id);
				// Clicks on the entry route back to _onClickWnd.
				tmpWnd.OnClickItem += _onClickWnd;
			}

			if(_m_lConsortWndItemList.Count > 0)
			{
				_onClickWnd(_m_lConsortWndItemList[0]);
			}
		}

		private void _refreshConsortShowInfo()
		{
			if(!ModelUtil.intimacyComponent.isInited)
			{
				return;
			}

			// If there is no selection, or it lacks reference data or position info, there is
			// nothing to show and the panel keeps its previous content.
			if(_m_curSelectConsortInfo == null
				|| _m_curSelectConsortInfo.consortRefObj == null
				|| _m_curSelectConsortInfo.CurConsortPosInfo == null)
			{
				return;
			}

			if(null != _m_wConsortPosWnd
				&& null != _m_curSelectConsortInfo.CurConsortPosInfo.crown_icon)
			{
				_m_wConsortPosWnd.showWnd();
				_m_wConsortPosWnd.setTexture(_m_curSelectConsortInfo.CurConsortPosInfo.crown_icon);
			}
			ALUGUICommon.setLabelTxt(texConsortName, _m_curSelectConsortInfo.consortRefObj.transName);
			ALUGUICommon.setLabelTxt(texIntimacy, _m_curSelectConsortInfo.Intimacy);
			ALUGUICommon.setLabelTxt(texCharm, _m_curSelectConsortInfo.charm);
			// The choose button is hidden only when the selected consort is the stored one; with
			// no stored consort it is shown.
			if(_m_curGivingConsortInfo != null)
			{
				ALUGUICommon.setGameObjEnable(btnChoose, !(_m_curGivingConsortInfo.id == _m_curSelectConsortInfo.id));
			}
			else
			{
				ALUGUICommon.setGameObjEnable(btnChoose, true);
			}

			if(_m_curHeroInfo != null)
			{
				ALUGUICommon.setLabelTxt(texHeroName, _m_curHeroInfo.heroName);
			}

			_showBody();
		}

		private void _refreshHeroIcon()
		{
			if(_m_curHeroInfo == null)
			{
				return;
			}

			if(null != _m_wHeroIconWnd
				&& null != _m_curHeroInfo.getHeadIcon())
			{
				_m_wHeroIconWnd.showWnd();
				_m_wHeroIconWnd.setTexture(_m_curHeroInfo.getHeadIcon());
			}
		}

		/// <summary>
		/// Comparison for List.Sort: higher position id first, then higher intimacy, then lower
		/// consort id. For example, position ids 3 and 1 put the position-3 consort first. With
		/// equal positions, intimacy 80 comes before 50, and if that ties too, id 4 comes before id
		/// 9. Both arguments must be ConsortInfo with a non-null CurConsortPosInfo, or the cast or
		/// access throws.
		/// </summary>
		int sortConsort(System.Object _a, System.Object _b)
		{
			ConsortInfo tmpA = (ConsortInfo)_a;
			ConsortInfo tmpB = (ConsortInfo)_b;

			if(tmpA.CurConsortPosInfo.id.CompareTo(tmpB.CurConsortPosInfo.id) != 0)
			{
				return -tmpA.CurConsortPosInfo.id.CompareTo(tmpB.CurConsortPosInfo.id);
			}

			if(tmpA.Intimacy.CompareTo(tmpB.Intimacy) != 0)
			{
				return -tmpA.Intimacy.CompareTo(tmpB.Intimacy);
			}

			if(tmpA.id.CompareTo(tmpB.id) != 0)
			{
				return tmpA.id.CompareTo(tmpB.id);
			}

			return 1;
		}

		/// <summary>
		/// Queues a hero preview for the resolved hero's reference; it does nothing when no hero or
		/// reference was found.
		/// </summary>
		private void _onClickHeroInfo(GameObject _go)
		{
			if(_m_curHeroInfo != null
				&& _m_curHeroInfo.heroRef != null)
			{
				NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeHeroPreview(_m_curHeroInfo.heroRef, false));
			}
		}

		/// <summary>
		/// Stores the selected consort id and an activity start time in the account settings when
		/// those settings exist, then asks the UI queue to roll back as an Esc press does.
		/// </summary>
		private void _onClickChooseConsort(GameObject _go)
		{
			if(_m_curSelectConsortInfo == null)
			{
				return;
			}

			if(null != HotfixAccountSettingMgr.instance.hotfixAccountSetting)
			{
				HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId(_m_curSelectConsortInfo.id);
				HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivityStartTime();
			}

			NPGUIQueueMgr.instance.DoUIRollBackByEsc();
		}

		/// <summary>
		/// Ignores taps on entries without consort data and repeat taps on the consort already
		/// selected, matched by id. The hero is looked up among the player's heroes by the
		/// consort's tribe id. If the player has no such hero, a HeroInfo is built from the tribe's
		/// hero reference. With no tribe info the hero stays null, so the hero name and icon keep
		/// their previous content.
		/// </summary>
		private void _onClickWnd(GUIWndIntimacyConsortItem _wnd)
		{
			if(null == _wnd
				|| null == _wnd.ConsortInfo)
			{
				return;
			}
			if(_m_curSelectConsortInfo != null
				&& _m_curSelectConsortInfo.id == _wnd.ConsortInfo.id)
			{
				return;
			}

			if(_m_lastSelectWnd != null)
			{
				_m_lastSelectWnd.setSelect(false);
			}
			_m_lastSelectWnd = _wnd;
			_m_curSelectConsortInfo = _m_lastSelectWnd.ConsortInfo;

			_m_curHeroInfo = null;
			TribeInfo tempTribeInfo = _m_curSelectConsortInfo.getTribeInfo();
			if(tempTribeInfo != null)
			{
				_m_curHeroInfo = NPPlayer.instance.heroComp.getHeroInfo(tempTribeInfo.id);

				if(_m_curHeroInfo == null && tempTribeInfo.tribeHeroRef != null)
				{
					_m_curHeroInfo = new HeroInfo(tempTribeInfo.tribeHeroRef);
				}
			}

			_wnd.setSelect(true);
			_refreshConsortShowInfo();
			_refreshHeroIcon();
		}

		/// <summary>
		/// Shows the consort's td_show body over its bg_prefab background; the remaining arguments
		/// are passed as null and true.
		/// </summary>
		private void _showBody()
		{
			if(_m_curSelectConsortInfo == null || _m_curSelectConsortInfo.consortRefObj == null)
			{
				return;
			}

			if(null != _m_wBodyAndBGWnd)
			{
				_m_wBodyAndBGWnd.showWnd(_m_curSelectConsortInfo.consortRefObj.td_show, _m_curSelectConsortInfo.consortRefObj.bg_prefab, null, null, null, null, true);
			}
		}
    }
}

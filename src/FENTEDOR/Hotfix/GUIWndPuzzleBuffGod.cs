/*
 * Shows every entry of the puzzle item pool as a reward list and runs an optional callback when
 * hidden. The callback arrives as the show parameter and is cleared after it runs.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class GUIWndPuzzleBuffGod_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndPuzzleBuffGod(_assetPath, _objName, _layer);
		}
	}
	
	/// <summary>
	/// 上帝buff
	/// </summary>
    public class GUIWndPuzzleBuffGod: NPGGUIWndCustom
    {
	    public GUIMonoSkin monoItemContainer;
	    private GUIWndCommonItemContainer _m_wRewardContainer;
	    private Action _m_actionHide;
	    public GUIWndPuzzleBuffGod(string _monoAssetPath, string _monoObjName,EALUIWndLayer _layer = EALUIWndLayer.WndLayerNormal) : base(_monoAssetPath, _monoObjName, _layer)
	    {
	    }

	    protected override void _onShowWnd(object _customParam)
	    {
		    // A null parameter keeps the current callback, which hide has already cleared. A
		    // parameter that is not an Action stores null.
		    if (_customParam != null)
		    {
			    _m_actionHide = _customParam as System.Action;
		    }
		    if (null != _m_wRewardContainer)
		    {
			    List<ItemShowData> itemList = new List<ItemShowData>();
			    // Uses the same pool as the basic reward window, but shows each item's type, id
			    // and count, with no weights and no sorting.
			    foreach (PuzzleItemPoolRefObj _ref in HotfixRefdataCoreMgr.instance.puzzleItemPoolCore.refList)
			    {
				    itemList.Add(new ItemShowData(_ref.item.item.itemType, _ref.item.item.itemId, _ref.item.count));
			    }
			    _m_wRewardContainer.setShowData(itemList);
		    }
	    }

	    protected override void _onHideWndMG()
	    {
		    // Runs once per show and is then dropped, so a second hide does nothing.
		    if (null != _m_actionHide)
		    {
			    _m_actionHide();
		    }
		    _m_actionHide = null;
	    }

	    protected override void _onReset()
	    {
		    
	    }

	    protected override void _onDiscard()
	    {
		    if (null != _m_wRewardContainer)
		    {
			    _m_wRewardContainer.discard();
		    }
		    _m_wRewardContainer = null;
	    }

	    protected override void _onWndInitDoneMG()
	    {			
		    base._onWndInitDoneMG();
		    this.monoItemContainer = this.wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;

		    if (monoItemContainer != null)
		    {
			    _m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainer);
		    }
	    }
    }
}

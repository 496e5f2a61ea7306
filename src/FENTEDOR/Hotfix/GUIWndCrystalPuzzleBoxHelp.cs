/*
 * Lists the players who have helped a treasure box. The box arrives as the show parameter and
 * drives everything on screen. The player container gets the assist list, and an empty-state
 * object is shown only when that list has no entries. Two labels show the helper count against the
 * configured limit and the cooldown tip. Init binds the skin fields and builds the player
 * container once; discard disposes it.
 */
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;

namespace FENTEDOR.Hotfix
{
    // 以下是工厂类相关
    public class GUIWndCrystalPuzzleBoxHelp_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndCrystalPuzzleBoxHelp(_assetPath, _objName, _layer);
		}
	}

	public class GUIWndCrystalPuzzleBoxHelp : NPGGUIWndCustom
	{
		// GUIMonoSkin 自动绑定(修改后重新生成会自动更新)
		public TextEx txtCount;
		public GUIMonoSkin playerItemContainer;
		public GameObject goNoneShow;
		public TextEx desc;

		private GUIWndCommonPlayerItemContainer _m_playerItemContainer;

		public GUIWndCrystalPuzzleBoxHelp(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.MSGBox):base(_monoAssetPath, _monoObjName, _layer)
		{}

		protected override void _onShowWnd(object _customParam)
		{
			// A null parameter, one that is not a PuzzleTreasureBox, or a box with no assist list
			// leaves the window as it was last drawn.
			if (_customParam == null)
			{
				return;
			}
			var puzzleTreasureBox = _customParam as PuzzleTreasureBox;
			if (puzzleTreasureBox == null || puzzleTreasureBox.assistPlayerList == null)
			{
				return;
			}
            if (_m_playerItemContainer != null)
            {
                _m_playerItemContainer.setShowData(puzzleTreasureBox.assistPlayerList);
            }
			// An empty list shows the placeholder, and any helper hides it.
			ALUGUICommon.setGameObjEnable(goNoneShow, puzzleTreasureBox.assistPlayerList.Count == 0);
            ALUGUICommon.setLabelTxt(txtCount, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_help_quantity", puzzleTreasureBox.assistPlayerList.Count, HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.help_count_limit));
            // help_del_cd is divided by 60, as in the box window: 600 gives 10.
            ALUGUICommon.setLabelTxt(desc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend_tip", HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.help_del_cd / 60));
        }

		protected override void _onHideWndMG()
		{
		}

		protected override void _onReset(){}

		/// <summary>
		/// The container is dropped after disposal, so a repeated discard does nothing.
		/// </summary>
		protected override void _onDiscard()
		{
            if (null != _m_playerItemContainer)
                _m_playerItemContainer.discard();
            _m_playerItemContainer = null;
		}

		protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            txtCount = this.wnd.GetSingleProperty("txtCount") as TextEx;
			playerItemContainer = this.wnd.GetSingleProperty("playerItemContainer") as GUIMonoSkin;
			goNoneShow = this.wnd.GetSingleProperty("goNoneShow") as GameObject;
			desc = this.wnd.GetSingleProperty("desc") as TextEx;

            if (playerItemContainer != null)
            {
                _m_playerItemContainer = new GUIWndCommonPlayerItemContainer(playerItemContainer);
            }
        }
	}



}

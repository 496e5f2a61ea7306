/*
 * Lists the players who helped with a treasure box, taking the box as the show parameter. It shows
 * the same cooldown and helper-count texts as the box window. An empty-state object appears when
 * nobody has helped. The player container is built once in init and discarded with the window.
 */
using System.Linq;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class GUIWndPuzzleBoxHelp_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndPuzzleBoxHelp(_assetPath, _objName, _layer);
		}
	}
	
	/// <summary>
	/// 助力列表界面
	/// </summary>
    public class GUIWndPuzzleBoxHelp: NPGGUIWndCustom
    {
	    public TextEx txtCount;
	    public GUIMonoSkin playerItemContainer;
	    public GameObject goNoneShow;
	    public TextEx desc;
	    
	    private GUIWndCommonPlayerItemContainer _m_playerItemContainer;
	    
	    public GUIWndPuzzleBoxHelp(string _monoAssetPath, string _monoObjName,EALUIWndLayer _layer = EALUIWndLayer.WndLayerNormal) : base(_monoAssetPath, _monoObjName, _layer)
	    {
	    }

	    protected override void _onShowWnd(object _customParam)
	    {
		    if (_customParam == null)
		    {
			    return;
		    }

		    // A parameter of another type, or a box with no player list, leaves the window as it
		    // was last drawn.
		    PuzzleTreasureBox _box = _customParam as PuzzleTreasureBox;
		    if (_box == null || _box.assistPlayerList == null)
		    {
				return;
		    }
		    if (null != _m_playerItemContainer)
		    {
				_m_playerItemContainer.setShowData(_box.assistPlayerList);
		    }
		    // The empty-state object is shown only when the list is empty; the container has just
		    // been given that empty list.
		    ALUGUICommon.setGameObjEnable(goNoneShow,_box.assistPlayerList.Count == 0);
		    // The cooldown is divided by 60 for display, so 3600 shows as 60. The helper count is
		    // shown against help_count_limit.
		    ALUGUICommon.setLabelTxt(desc,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend_tip",HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.help_del_cd / 60));
		    ALUGUICommon.setLabelTxt(txtCount,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_help_quantity",_box.assistPlayerList.Count,HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.help_count_limit));
	    }

	    protected override void _onHideWndMG()
	    {
		    
	    }

	    protected override void _onReset()
	    {
		    
	    }

	    protected override void _onDiscard()
	    {
		    if (null != _m_playerItemContainer)
		    {
			    _m_playerItemContainer.discard();
		    }
		    _m_playerItemContainer = null;
	    }

	    protected override void _onWndInitDoneMG()
	    {			
		    base._onWndInitDoneMG();
		    this.txtCount = this.wnd.GetSingleProperty("txtCount") as TextEx;
		    this.playerItemContainer = this.wnd.GetSingleProperty("playerItemContainer") as GUIMonoSkin;
		    this.goNoneShow = this.wnd.GetSingleProperty("goNoneShow") as GameObject;
		    this.desc = this.wnd.GetSingleProperty("desc") as TextEx;
			
		    if (playerItemContainer != null)
		    {
			    _m_playerItemContainer = new GUIWndCommonPlayerItemContainer(playerItemContainer);
		    }
	    }
    }
}

/*
 * Puzzle cube cell view. setInfo stores a cube map entry and puts the given sprite on goTopBg, and
 * setIsOpen hides that top image once the cell is open and decides whether the DOUBLE or
 * TREASURE_BOX badge shows. The badge check compares the entry's special_num_limit with the open
 * count the puzzle component reports for the cell's index. cuebIndex and cuebId read from the
 * stored entry.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleCubeItem : NPGGUISubWndCustom
    {
        #region 成员变量

        public GameObject btnSelect;

        public Image goTopBg;

        public GameObject goItem;

        public GameObject goDoubleBuffShow;

        public GameObject goBoxBuffShow;

        private PuzzleCubeMapRefObj _m_puzzleCubeMapRefObj;

        /// <summary>
        /// Sprite wrapper over goTopBg; it exists only when the skin supplies goTopBg, so every use
        /// checks it for null.
        /// </summary>
        private GuiWndSprite _m_wIconWnd;

        /// <summary>
        /// Returns 0 until setInfo has stored an entry; cuebId below behaves the same way.
        /// </summary>
        public long cuebIndex
        {
            get
            {
                if (_m_puzzleCubeMapRefObj == null)
                {
                    return 0;
                }

                return _m_puzzleCubeMapRefObj.index;
            }
        }

        public long cuebId
        {
            get
            {
                if (_m_puzzleCubeMapRefObj == null)
                {
                    return 0;
                }

                return _m_puzzleCubeMapRefObj.id;
            }
        }

        #endregion

        #region 框架函数

        public GUIWndPuzzleCubeItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
        }

        protected override void _onReset()
        {
            // Reset only drops the loaded texture and keeps the wrapper for reuse, while discard
            // releases the wrapper.
            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discard();
            }
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            btnSelect = wnd.GetSingleProperty("btnSelect") as GameObject;
            goTopBg = wnd.GetSingleProperty("goTopBg") as Image;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            goDoubleBuffShow = wnd.GetSingleProperty("goDoubleBuffShow") as GameObject;
            goBoxBuffShow = wnd.GetSingleProperty("goBoxBuffShow") as GameObject;
            
            if (null != goTopBg)
            {
                _m_wIconWnd = new GuiWndSprite(goTopBg);
            }
        }

        #endregion

        #region 其他方法

        public void setInfo(PuzzleCubeMapRefObj _puzzleCubeMapRefObj, GSpriteIndex _spriteIndex)
        {
            // The entry is stored even when it is null; the cube properties then return 0, and
            // setIsOpen shows no badge.
            _m_puzzleCubeMapRefObj = _puzzleCubeMapRefObj;

            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.setTexture(_spriteIndex);
                _m_wIconWnd.showWnd();
            }
        }

        public void setIsOpen(bool _isOpen)
        {
            // Both badges are switched off first, so a closed cell, or an open one without an
            // entry, never shows a badge.
            ALUGUICommon.setGameObjEnable(goTopBg, !_isOpen);
            ALUGUICommon.setGameObjEnable(goDoubleBuffShow, false);
            ALUGUICommon.setGameObjEnable(goBoxBuffShow, false);

            if (_isOpen && _m_puzzleCubeMapRefObj != null)
            {
                // Example: with special_num_limit 2, the badge of the matching type shows at an
                // open count of 0 or 1 and disappears once the count reaches 2.
                int openCount = ModelUtil.puzzleComponent.getCubeOpenCount(_m_puzzleCubeMapRefObj.index);
                if (_m_puzzleCubeMapRefObj.spec_type == HotfixEnum.EPuzzleBuffType.DOUBLE
                    && _m_puzzleCubeMapRefObj.special_num_limit > openCount)
                {
                    ALUGUICommon.setGameObjEnable(goDoubleBuffShow, true);
                }

                if (_m_puzzleCubeMapRefObj.spec_type == HotfixEnum.EPuzzleBuffType.TREASURE_BOX
                    && _m_puzzleCubeMapRefObj.special_num_limit > openCount)
                {
                    ALUGUICommon.setGameObjEnable(goBoxBuffShow, true);
                }
            }
        }

        #endregion
    }
}

/*
 * Shows one cell of the crystal puzzle map. The owning screen passes in a cube config record and a
 * sprite through setInfo, then calls setIsOpen to switch between the covered look and the opened
 * look. Skin objects are looked up by name when the window finishes initialising, and the icon
 * image is wrapped in a sprite helper: its texture is released on reset and the helper is
 * destroyed on discard. For an opened cell, the buff markers depend on comparing the config's
 * special-count limit with the cube's current open count, so setInfo must run before setIsOpen for
 * any marker to appear.
 */
using UnityEngine;
using ALPackage;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using WCGTool;
using FENTEDOR;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;


namespace FENTEDOR.Hotfix
{
    // 魔晶布阵--地图上面的魔晶碎片格子
    public class GUIWndCrystalPuzzleCubeItem : NPGGUISubWndCustom
    {

        public UnityEngine.GameObject btnSelect;
        public UnityEngine.UI.Image goTopBg;       // 格子的图标(用图片显示的)

        public UnityEngine.GameObject goItem;
        public UnityEngine.GameObject goDoubleBuffShow;// 魔晶翻倍buff标识
        public UnityEngine.GameObject goBoxBuffShow;// 宝箱呼出buff标识

        /// <summary>
        /// Config record for this cell. It stays null until setInfo, and while it is null cuebIndex
        /// and cuebId both report 0.
        /// </summary>
        private CrystalPuzzleCubeMapRefObj _m_puzzleCubeMapRefObj;





        /// <summary>
        /// Sprite helper over goTopBg. It stays null when the skin has no goTopBg, and every use
        /// checks for that.
        /// </summary>
        private GuiWndSprite _m_wIconWnd;


        public GUIWndCrystalPuzzleCubeItem(CustomUI.GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }



        /// <summary>
        /// Position index of the cell on the map. Line configs list this value in cube_list, and
        /// setIsOpen uses it for the open-count lookup.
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




        /// <summary>
        /// Config id of the cell, as distinct from its position index.
        /// </summary>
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





        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////

        protected override void _onShowWnd()
        {


        }

        protected override void _onHideWnd()
        {

        }


        /// <summary>
        /// Reset releases only the icon texture so the helper can be reused, while discard destroys
        /// the helper itself.
        /// </summary>
        protected override void _onReset()
        {
            if (null != _m_wIconWnd)
            {
                _m_wIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (null != _m_wIconWnd)
            {
                _m_wIconWnd.discard();
            }
        }




        /// <summary>
        /// Each field is bound by property name, and a name missing from the skin leaves its field
        /// null.
        /// </summary>
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            this.btnSelect = base.wnd.GetSingleProperty("btnSelect") as GameObject;
            this.goTopBg = base.wnd.GetSingleProperty("goTopBg") as Image;

            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;
            this.goDoubleBuffShow = base.wnd.GetSingleProperty("goDoubleBuffShow") as GameObject;
            this.goBoxBuffShow = base.wnd.GetSingleProperty("goBoxBuffShow") as GameObject;

            if (null != goTopBg)
            {
                _m_wIconWnd = new GuiWndSprite(goTopBg);
            }


        }
        /////////////////////////////////// 继承方法 ////////////////////////////////////////////////


        public void setInfo(CrystalPuzzleCubeMapRefObj _puzzleCubeMapRefObj, GSpriteIndex _spriteIndex)
        {
            // The record is stored before the icon check, so cuebIndex, cuebId and setIsOpen see
            // it even without an icon helper.
            _m_puzzleCubeMapRefObj = _puzzleCubeMapRefObj;

            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.setTexture(_spriteIndex);
                _m_wIconWnd.showWnd();
            }
        }


        public void setIsOpen(bool _isOpen)
        {
            // The cover image shows only while the cell is closed.
            ALUGUICommon.setGameObjEnable(goTopBg, !_isOpen);

            // Both markers are hidden first, so a closed cell, or an open one whose special uses
            // are spent, shows neither.
            ALUGUICommon.setGameObjEnable(goDoubleBuffShow, false);
            ALUGUICommon.setGameObjEnable(goBoxBuffShow, false);


            if (_isOpen && _m_puzzleCubeMapRefObj != null)
            {
                // The index is stored as a long and cast to int for the lookup.
                int lastOpenCount = ModelUtil.crystalPuzzleComponent.getCubeOpenCount((int)_m_puzzleCubeMapRefObj.index);



                // A marker shows while the limit exceeds the open count. For example, with limit
                // 3, two opens show the marker and three opens hide it. spec_type holds one value,
                // so at most one marker shows.
                if (_m_puzzleCubeMapRefObj.spec_type == HotfixEnum.EPuzzleBuffType.DOUBLE && _m_puzzleCubeMapRefObj.special_num_limit > lastOpenCount)
                {
                    ALUGUICommon.setGameObjEnable(goDoubleBuffShow, true);
                }

                if (_m_puzzleCubeMapRefObj.spec_type == HotfixEnum.EPuzzleBuffType.TREASURE_BOX && _m_puzzleCubeMapRefObj.special_num_limit > lastOpenCount)
                {
                    ALUGUICommon.setGameObjEnable(goBoxBuffShow, true);
                }
            }
        }



    }//END class.

} //END namespace

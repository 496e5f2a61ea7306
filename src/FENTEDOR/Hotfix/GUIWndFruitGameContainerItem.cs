/*
 * One slot in the fruit container. It looks up its text, image, fly target, animation and button
 * in the skin's properties, and shows the icon and count of a CommonItemData. Count changes go
 * straight into that data object and refresh the labels. The container calls playFlyEndAni when a
 * fruit arrives. Holding the button opens an item tooltip through NPGUIQueueMgr, and releasing it
 * rolls that tooltip back.
 */
using System;
using ALPackage;
using FENTEDOR.CustomUI;
using FENTEDOR.Cryptograph;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitGameContainerItem : NPGGUISubWndCustom
    {
        //=====================================================================
        //ui
        public TextEx txt_num;
        public UnityEngine.UI.Image img_fruit;
        public RectTransform pos_flyTarget;
        public Animation ani_flyEnd;
        public GameObject clickBtn;
        //=====================================================================
        public string fruitFlyEndItemAni;
        //=================================
        //数据
        private CommonItemData _m_dCommonItemData;
        //=================================
        private GuiWndSprite _m_wFruitIcon;
        /// <summary>
        /// Set on press and cleared on release. The delayed tooltip callback reads it to tell
        /// whether the press is still held.
        /// </summary>
        private Boolean _m_isPress = false;

        /// <summary>
        /// Returns 0 with no data. The container matches windows by this value.
        /// </summary>
        public long subId
        {
            get
            {
                if (_m_dCommonItemData != null) return _m_dCommonItemData.subId;
                return 0;
            }
        }
        public CommonEnum.EItemType ItemType
        {
            get
            {
                if (_m_dCommonItemData != null) return _m_dCommonItemData.getItemType();
                return CommonEnum.EItemType.EIT_Nothing;
            }
        }

        public RectTransform flyTargetPos
        {
            get { return pos_flyTarget; }
        }


        //初始化显示
        public GUIWndFruitGameContainerItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            // initWnd runs in the constructor, so every window is ready as soon as it is created.
            this.initWnd();
            return;
        }



        //==================================

        //显示界面逻辑
        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
            if (_m_wFruitIcon != null)
            {
                _m_wFruitIcon.hideWnd();
            }
            if (ani_flyEnd != null)
            {
                ani_flyEnd.Stop();
                ani_flyEnd.Sample(fruitFlyEndItemAni, 0);
            }
        }

        //重置
        protected override void _onReset()
        {
            //释放资源
            if (_m_wFruitIcon != null)
            {
                // Reset frees only the icon texture and keeps the sprite wrapper for reuse.
                // Discard removes the wrapper entirely.
                _m_wFruitIcon.discardTexture();
            }
        }

        //释放
        protected override void _onDiscard()
        {
            if (_m_wFruitIcon != null)
            {
                _m_wFruitIcon.discard();
            }
            _m_wFruitIcon = null;

            // Removes the press handler that _onWndInitDone registered.
            ALUGUICommon.uncombineBtnPress(clickBtn, _showToolTip);
        }

        //初始化
        protected override void _onWndInitDone()
        {
            //点击
            base._onWndInitDone();
            // The public fields are overwritten from the skin's properties. An `as` cast leaves a
            // field null when a property is missing or of another type.
            txt_num = this.wnd.GetSingleProperty("txt_num") as TextEx;
            img_fruit = this.wnd.GetSingleProperty("img_fruit") as Image;
            pos_flyTarget = this.wnd.GetSingleProperty("pos_flyTarget") as RectTransform;
            ani_flyEnd = this.wnd.GetSingleProperty("ani_flyEnd") as Animation;
            clickBtn = this.wnd.GetSingleProperty("clickBtn") as GameObject;
            fruitFlyEndItemAni = this.wnd.GetSingleStringProperty("fruitFlyEndItemAni");

            if (img_fruit != null)
            {
                // The icon wrapper exists only when the image was found, which is why the other
                // methods check it for null.
                _m_wFruitIcon = new GuiWndSprite(img_fruit);
            }

            // _showToolTip gets both press and release events from this button.
            ALUGUICommon.combineBtnPress(clickBtn, _showToolTip);
            return;
        }

        public void setData(CommonItemData _commonItem)
        {
            // The reference is kept, not copied, so setCount and addCount change the caller's data
            // object.
            _m_dCommonItemData = _commonItem;
            _refreshWnd();
        }

        public void setCount(int _count)
        {
            // setData must come first, because the count is written into the stored data object.
            _m_dCommonItemData.setCount(_count);
            _refreshWnd();
        }

        public void addCount(int _addCount)
        {
            // For example, a count of 3 with _addCount 1 becomes 4, and the label shows 4.
            _m_dCommonItemData.setCount(_m_dCommonItemData.getCount() + _addCount);
            _refreshWnd();
        }

        //刷新界面数据
        private void _refreshWnd()
        {
            // Without data the window keeps whatever it showed last.
            if (_m_dCommonItemData == null) return;
            if (_m_wFruitIcon != null)
            {
                _m_wFruitIcon.setTexture(_m_dCommonItemData.getIcon());
                _m_wFruitIcon.showWnd();
            }
            ALUGUICommon.setLabelTxt(txt_num, _m_dCommonItemData.getCount());
            return;
        }

        //特殊操作
        // 播放水果进入存储的动画
        public void playFlyEndAni()
        {
            if (ani_flyEnd != null)
            {
                ani_flyEnd.ForcePlay(fruitFlyEndItemAni, 0);
            }
        }

        #region 点击

        //点击事件
        private void _showToolTip(bool _isPress, PointerEventData _data)
        {
            // Presses before any data has been set are ignored.
            if (wnd == null || _m_dCommonItemData == null) return;
            if (_isPress)
            {
                _m_isPress = true;
                // The tooltip is added later through MGTask.doInLateUpdate, with 0.5f passed. It
                // appears only if the press is still held and the window is still active in the
                // hierarchy, so a release before then opens nothing.
                MGTask.doInLateUpdate(() =>
                    {
                        bool _isActive = false;
                        if (go != null) _isActive = go.activeInHierarchy;
                        if (_isActive && _m_isPress)
                        {
                            NPGUIQueueMgr.instance.AddNode(new GUIQueueAddNodeItemToolTip(
                                _m_dCommonItemData.getItemType(),
                                _m_dCommonItemData.subId,
                                _m_dCommonItemData.getCount().ToLargeString(),
                                rectTransform)
                            );
                        }
                    }, 0.5f
                );
            }

            if (!_isPress)
            {
                _m_isPress = false;
                // Release rolls back any queued tooltip node of this type, whether or not one was
                // opened.
                NPGUIQueueMgr.instance.DoUIRollBackByEscByType(typeof(GUIQueueAddNodeItemToolTip));
            }
        }

        #endregion
    }
}

/*
 * Shows a list of items as a row of windows cloned from one template under a parent transform. The
 * window list starts empty and grows on demand: each setShowData call reuses windows by index,
 * creates only the extra ones it needs, and hides any left over. Hidden windows stay in the list
 * for later calls. hideWnd, resetWnd and discard pass the call on to every window in the list. The
 * lookup methods find a window by the subId of its data, to give a fly-animation target or to add
 * one to its count and play the arrival animation.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIFruitGameContainer
    {
        //预制体
        private GUIMonoSkin _m_template;
        //根部
        private RectTransform _m_rParentTransfrom;
        //没个item wnd列表
        private List<GUIWndFruitGameContainerItem> _m_wFruitItemWndList;


        //-------------------------------------------
        //初始化方块容器

        public GUIFruitGameContainer(GUIMonoSkin _template, RectTransform _parent)
        {
            // A null template is only logged and still stored, so nothing fails until a window has
            // to be created from it.
            if (_template == null) LogProxy.LogError("GFruitGameContainer _template==null");

            _m_template = _template;
            _m_rParentTransfrom = _parent;
        }



        //-------------------------------------------

        //--------------------------------------
        //容器本身行为
        //显示容器
        public void showWnd()
        {
            // Windows become visible one by one through setShowData, so the container itself has
            // nothing to show here.
            return;
        }

        //隐藏容器
        public void hideWnd()
        {
            // The list is null until the first setShowData and again after discard, so hiding
            // before then does nothing.
            if (_m_wFruitItemWndList == null) return;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_wFruitItemWndList[i].hideWnd();
            }
        }

        //重置
        public void resetWnd()
        {
            if (_m_wFruitItemWndList == null) return;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_wFruitItemWndList[i].resetWnd();
            }
        }

        //释放
        public void discard()
        {
            if (_m_wFruitItemWndList == null) return;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_wFruitItemWndList[i].discard();
            }
            // Dropping the list after discarding every window means the next setShowData builds
            // fresh windows from the template.
            _m_wFruitItemWndList.Clear();
            _m_wFruitItemWndList = null;
        }

        //提供显示数据
        public void setShowData(List<CommonItemData> _commonItemList)
        {
            if (_commonItemList == null) return;
            // The list is created lazily on the first call and kept between calls so windows can
            // be reused.
            if (_m_wFruitItemWndList == null) _m_wFruitItemWndList = new List<GUIWndFruitGameContainerItem>();
            int i = 0;
            for (; i < _commonItemList.Count; i++)
            {
                GUIWndFruitGameContainerItem _item;
                // Windows are matched to data by index. For example, with 5 windows and 3 entries,
                // windows 0 to 2 are reused and 3 and 4 are hidden below. With 7 entries, 2 new
                // windows are created.
                if (i >= _m_wFruitItemWndList.Count)
                {
                    _item = _creatItemWnd();
                    // SetParent with one argument keeps the world position, so the local position
                    // and scale are reset so the new window sits at the parent's origin at unit
                    // scale.
                    _item.rectTransform.SetParent(_m_rParentTransfrom);
                    _item.rectTransform.localPosition = Vector3.zero;
                    _item.rectTransform.localScale = Vector3.one;
                    _m_wFruitItemWndList.Add(_item);
                }
                else
                {
                    _item = _m_wFruitItemWndList[i];
                }
                // Data is set before showWnd, so the window refreshes its icon and count before it
                // appears.
                _item.setData(_commonItemList[i]);
                _item.showWnd();
            }

            // i continues from the data count, so only the surplus windows are hidden. They keep
            // their old data.
            for (; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_wFruitItemWndList[i].hideWnd();
            }
        }

        /// <summary>
        /// Like the other overload, but it builds each window's data from the fruit's common_item
        /// and the count at the same index.
        /// </summary>
        public void setShowData(List<GeneralFruitsInfoRefObj> _fruitInfoList, List<int> _fruitCountList=null)
        {
            if (_fruitInfoList == null) return;
            if (_m_wFruitItemWndList == null) _m_wFruitItemWndList = new List<GUIWndFruitGameContainerItem>();
            int i = 0;
            for (; i < _fruitInfoList.Count; i++)
            {
                GUIWndFruitGameContainerItem _item;
                if (i >= _m_wFruitItemWndList.Count)
                {
                    _item = _creatItemWnd();
                    _item.rectTransform.SetParent(_m_rParentTransfrom);
                    _item.rectTransform.localPosition = Vector3.zero;
                    _item.rectTransform.localScale = Vector3.one;
                    _m_wFruitItemWndList.Add(_item);
                }
                else
                {
                    _item = _m_wFruitItemWndList[i];
                }

                // The count defaults to 0 when there is no count list or it is shorter. For
                // example, 3 fruits with counts [4] give counts 4, 0 and 0.
                int _fruitCount = 0;
                if (_fruitCountList != null && i < _fruitCountList.Count)
                {
                    _fruitCount = _fruitCountList[i];
                }

                // A new CommonItemData is made each time, so later count changes on the window
                // don't touch the caller's lists.
                _item.setData(new CommonItemData(_fruitInfoList[i].common_item, _fruitCount));
                _item.showWnd();
            }

            for (; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_wFruitItemWndList[i].hideWnd();
            }
        }

        #region 提供容器内item特殊接口
        private GUIWndFruitGameContainerItem _creatItemWnd()
        {
            if (_m_template == null) LogProxy.LogError("typo");
            GUIMonoSkin _wnd = UnityEngine.Object.Instantiate(_m_template);
            if (_wnd == null) return null;
            return new GUIWndFruitGameContainerItem(_wnd);
        }

        /// <summary>
        /// Returns the target of the first window whose subId matches, or null if there is none.
        /// Windows hidden by setShowData keep their data and can still match.
        /// </summary>
        public RectTransform getFlyTargetPos(long _fruitId)
        {
            if (_m_wFruitItemWndList == null) return null;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                GUIWndFruitGameContainerItem _item = _m_wFruitItemWndList[i];
                if (_item.subId == _fruitId) return _item.pos_flyTarget;
            }
            return null;
        }
        
        /// <summary>
        /// Same search as above, but it compares each window's subId with the item's itemId.
        /// </summary>
        public RectTransform getFlyTargetPos(CommonItem _data )
        {
            if (_m_wFruitItemWndList == null) return null;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                GUIWndFruitGameContainerItem _item = _m_wFruitItemWndList[i];
                if (_item.subId == _data.itemId) return _item.pos_flyTarget;
            }
            return null;
        }

        /// <summary>
        /// Only the first window with a matching subId gets +1 on its count and the arrival
        /// animation. With no match, nothing happens.
        /// </summary>
        public void playFruitFlyEndAni(long id)
        {
            if (_m_wFruitItemWndList == null) return;
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                GUIWndFruitGameContainerItem _item = _m_wFruitItemWndList[i];
                if (_item != null && _item.subId == id)
                {
                    _item.addCount(1);
                    _item.playFlyEndAni();
                    break;
                }
            }
        }
        #endregion
    }
}

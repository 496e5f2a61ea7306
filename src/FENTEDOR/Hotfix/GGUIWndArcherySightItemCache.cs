/*
 * Pools archery sight markers under one shared parent transform. The base cache controller calls
 * _createItem to build a marker from the template skin, _resetItem when a marker is returned and
 * _discardItem when one is dropped. Creation and reset both re-parent the skin to the stored
 * transform at zero local position. pushAllBackItem returns all markers still in use at once.
 */
using UnityEngine;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndArcherySightItemCache : _AHotfixCacheController<GGUIWndArcherySightItem, GUIMonoSkin>
    {
        private Transform _m_tParentTrans;

        public GGUIWndArcherySightItemCache(Transform _trans, int _minCount, int _maxCount) : base(_minCount, _maxCount)
        {
            // A null transform leaves the parent unset, so created and returned markers are
            // parented to the scene root.
            if (null != _trans)
            {
                _m_tParentTrans = _trans;
            }
        }

        protected override void _onInit(GUIMonoSkin _template)
        {

        }

        protected override GGUIWndArcherySightItem _createItem(GUIMonoSkin _template)
        {
            if (null == _template)
                return null;
            GUIMonoSkin _tSkin = GameObject.Instantiate(_template);
            if (null == _tSkin)
                return null;
            _tSkin.transform.SetParent(_m_tParentTrans);
            _tSkin.transform.localPosition = Vector3.zero;
            _tSkin.transform.localScale = Vector3.one;
            return new GGUIWndArcherySightItem(_tSkin);
        }

        protected override void _resetItem(GGUIWndArcherySightItem _item)
        {
            if (null != _item && null != _item.wnd)
            {
                _item.wnd.transform.SetParent(_m_tParentTrans);
                _item.wnd.transform.localPosition = Vector3.zero;
                _item.resetWnd();
            }
        }

        protected override void _discardItem(GGUIWndArcherySightItem _item)
        {
            if (null != _item)
            {
                GUIMonoSkin _tWnd = _item.wnd;
                _item.discard();
                // The skin is read before discard is called, so releasing it does not depend on
                // what discard leaves in wnd.
                ALCommon.releaseGameObj(_tWnd);
            }
        }

        protected override void _onPopItem(GGUIWndArcherySightItem _item)
        {
            
        }

        protected override string _warningTxt { get { return "GGUIWndArcherySightItemCache"; } }
        

        public void pushAllBackItem()
        {
            // Walks from the end so that, if returning an item removes it from usedItemList, the
            // indexes still to visit stay valid.
            for (int i = usedItemList.Count - 1; i >= 0; --i)
            {
                pushBackCacheItem(usedItemList[i]);
            }
        }
    }
}

/*
 * Pools clones of one archery prefab under a shared root object, with the base cache controller
 * calling these overrides. _createItem clones the template and parents it to the root, and
 * _onPopItem enables an instance as it is handed out. _resetItem puts a returned instance back
 * under the root with an identity local transform and disables it. _discardItem releases an
 * instance, and _onInit and _discard do nothing.
 */
using UnityEngine;
using ALPackage;
using ALProto;
using ALUI;
using MGAudio;

namespace FENTEDOR.Hotfix
{
    public class ArcheryGameUnitCache : _AHotfixCacheController<GameObject, GameObject>
    {
        private GameObject _m_goRootGo = null;

        public ArcheryGameUnitCache(GameObject _parent):base(1, 8)
        {
            _m_goRootGo = _parent;
        }

        protected override string _warningTxt
        {
            get { return "ArcheryGameUnitCache"; }
        }

        protected override GameObject _createItem(GameObject _template)
        {
            // A missing template gives null instead of a clone.
            if (_template == null)
            {
                return null;
            }

            GameObject item = Object.Instantiate(_template) as GameObject;
            if (null != item.transform)
            {
                item.transform.SetParent(_m_goRootGo.transform);
            }

            return item;
        }

        protected override void _discardItem(GameObject _item)
        {
            if (null == _item) return;
            HofixCommon.releaseGameObj(_item);
        }

        protected override void _onInit(GameObject _template)
        {
            
        }

        protected override void _onPopItem(GameObject _item)
        {
            if (null == _item || null == _item.transform) return;

            _item.gameObject.setGameObjEnable();
        }

        protected override void _resetItem(GameObject _item)
        {
            if (null == _item || null == _item.transform) return;
            // The item is reparented before its local values are reset, so position, rotation and
            // scale become relative to the root and a reused instance starts at the root's origin.
            _item.transform.SetParent(_m_goRootGo.transform);
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localRotation = Quaternion.identity;
            _item.transform.localScale = Vector3.one;

            _item.gameObject.setGameObjDisable();
        }

        protected override void _discard()
        {
         
        }
    }
}

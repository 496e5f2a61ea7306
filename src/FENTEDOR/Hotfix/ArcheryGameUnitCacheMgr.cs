/*
 * Supplies prefabs and caches for archery arrows and target generators to the base cache manager.
 * LoadResource fetches a prefab through GActorPrefabResObjCore, and CreateCache builds an
 * ArcheryGameUnitCache rooted at the base's _m_RootGo.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    //箭矢和目标生成器相关资源管理
    public class ArcheryGameUnitCacheMgr : _AHotfixCacheControllerMgr<GameObject, GameObject, ArcheryGameUnitCache>, _IArcheryGameUnitResMgr
    {
        private ALResObjListContainer _m_alResObjList = null;

        public ArcheryGameUnitCacheMgr(string _rootFolderName) : base(_rootFolderName)
        {
            _m_alResObjList = new ALResObjListContainer();
        }

        protected override void LoadResource(BasicResIndexInfo _index, System.Action<GameObject> _onLoaded)
        {
            // Only a GActorIndex can be loaded. Any other index type is logged, and the callback
            // still runs once, with null.
            if (_index as GActorIndex == null)
            {
                Debug.LogError(_index + " is not a GActorIndex");
                if (_onLoaded != null) _onLoaded(null);
                return;
            }
            
            // The load completes through a callback; a null resource object and a null loaded
            // object both reach _onLoaded as null.
            GActorPrefabResObjCore.instance.loadObj(
                _index as GActorIndex, (_ATALObjResObj<GameObject> resObj) => {
                    if (null == resObj)
                    {
                        if (_onLoaded != null) _onLoaded(null);
                        return;
                    }
                    GameObject unityObj = resObj.loadedInfo.obj;
                    if(null == unityObj)
                    {
                        if (_onLoaded != null) _onLoaded(null);
                        return;
                    }
                    if (_onLoaded != null) _onLoaded(unityObj);
                });
        }

        protected override ArcheryGameUnitCache CreateCache(BasicResIndexInfo _index, GameObject _asset)
        {
            // Every cache made here parents its instances under the same _m_RootGo.
            return new ArcheryGameUnitCache(_m_RootGo);
        }
    }
}

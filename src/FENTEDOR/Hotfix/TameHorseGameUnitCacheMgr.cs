/*
 * Pools horse game unit GameObjects for each resource. TameHorseGameUnitCacheMgr loads a prefab
 * through GActorPrefabResObjCore for a GActorIndex and creates one TameHorseGameUnitCache per
 * resource, passing its _m_RootGo and the game root. Each cache clones the template under
 * _m_RootGo; a popped item moves under the game root with a reset transform and is enabled, and a
 * returned item moves back, is reset and disabled. Discarded items go through
 * HofixCommon.releaseGameObj.
 */
using System;

using UnityEngine;
using ALPackage;


namespace FENTEDOR.Hotfix
{
    // 生成单位的缓存类, 外部不能直接调用~ 只能通过 TameHorseGameUnitCacheMgr 进行操作
    public class TameHorseGameUnitCache : _AHotfixCacheController<GameObject, GameObject>
    {
        /// <summary>
        /// Holds idle items while they wait in the pool.
        /// </summary>
        private GameObject  _m_goRootGo;
        /// <summary>
        /// Parent for items in use in the game.
        /// </summary>
        private GameObject  _m_goHorseRoot;

        public TameHorseGameUnitCache(GameObject    _parent, 
                                      GameObject    _gameRoot) : base(1, 8)
        {
            _m_goRootGo     = _parent;
            _m_goHorseRoot  = _gameRoot;
        }

        protected override string _warningTxt
        {
            get
            {
                return "TameHorseGameHorseCache";
            }
        }

        /// <summary>
        /// A null template yields no item; the clone is parked under the idle root.
        /// </summary>
        protected override GameObject _createItem(GameObject _template)
        {
            if (null == _template)
            {
                return null;
            }

            var instance = GameObject.Instantiate(_template);
            if (null != instance.transform)
            {
                instance.transform.SetParent(_m_goRootGo.transform);
            }

            return instance;
        }

        protected override void _discardItem(GameObject _item)
        {
            if (null == _item)
            {
                return;
            }

            HofixCommon.releaseGameObj(_item);
        }

        protected override void _onInit(GameObject _template)
        {
        }

        protected override void _onPopItem(GameObject _item)
        {
            if (null == _item || null == _item.transform)
            {
                return;
            }

            // The transform is reset, so each use starts at the game root's origin whatever state
            // the item was returned in.
            _item.transform.SetParent(_m_goHorseRoot.transform);
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localRotation = Quaternion.identity;
            _item.transform.localScale = Vector3.one;

            ALUGUICommon.setGameObjEnable(_item.gameObject);
        }
        protected override void _resetItem(GameObject _item)
        {
            if (null == _item || null == _item.transform)
            {
                return;
            }

            // Returned items go back to the idle root and are disabled until they are popped
            // again.
            _item.transform.SetParent(_m_goRootGo.transform);
            _item.transform.localPosition = Vector3.zero;
            _item.transform.localRotation = Quaternion.identity;
            _item.transform.localScale = Vector3.one;

            ALUGUICommon.setGameObjDisable(_item.gameObject);
        }

        protected override void _discard()
        {
        }
    }

    public class TameHorseGameUnitCacheMgr : _AHotfixCacheControllerMgr<GameObject, 
                                                                    GameObject, 
                                                                    TameHorseGameUnitCache>, 
                                            _ITameHorseGameUnitResMgr
    {
        private ALResObjListContainer   _m_alResObjList;
        private GameObject _m_goGameRoot;

        public TameHorseGameUnitCacheMgr(string _rootFolderName, GameObject _gameRoot) : base(_rootFolderName)
        {
            _m_alResObjList = new ALResObjListContainer();
            _m_goGameRoot   = _gameRoot;
        }

        protected override void LoadResource(BasicResIndexInfo    _index,
                                             Action<GameObject>   _onLoaded)
        {
            // Only a GActorIndex can be loaded; other index types are logged and reported as null.
            GActorIndex index = _index as GActorIndex;
            if (index == null)
            {
                Debug.LogError($"{_index} is not a GActorIndex");
                _onLoaded?.Invoke(null);
                return;
            }

            GActorPrefabResObjCore.instance.loadObj(_index,
             (resObj) =>
            {
                // Each failure path still invokes the callback with null, so the caller is never
                // left waiting.
                if (resObj == null)
                {
                    _onLoaded?.Invoke(null);
                    return;
                }

                var obj = resObj.loadedInfo.obj;
                if (null == obj)
                {
                    _onLoaded?.Invoke(null);
                    return;
                }
                _onLoaded?.Invoke(obj);
            });
        }

        protected override TameHorseGameUnitCache CreateCache(BasicResIndexInfo _index, GameObject _asset)
        {
            // Every cache shares this manager's _m_RootGo as idle parent and _m_goGameRoot as
            // active parent.
            return new TameHorseGameUnitCache(_m_RootGo, _m_goGameRoot);
        }
    }
}

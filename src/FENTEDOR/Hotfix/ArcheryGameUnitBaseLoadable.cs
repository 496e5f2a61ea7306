/*
 * Pops a pooled model by actor index for a unit, and in onDiscard returns it to the same pool
 * entry. Subclasses receive the loaded model through onUnitLoaded before the completion callback
 * runs.
 */
using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public abstract class ArcheryGameUnitBaseLoadable : ArcheryGameUnitBase
    {
        private _IArcheryGameUnitResMgr _m_iResLoader = null;
        private GActorIndex _m_aiActorIndex = null;
        protected GameObject _m_goLoaded = null;

        public ArcheryGameUnitBaseLoadable(_IArcheryGameUnitResMgr _resLoader)
        {
            _m_iResLoader = _resLoader;
        }

        public void loadUnit(GActorIndex _actorIndex, Action<ArcheryGameUnitBaseLoadable> _onComplete = null)
        {
            _m_aiActorIndex = _actorIndex;
            _m_iResLoader.popItem(_m_aiActorIndex,
                (BasicResIndexInfo _index, GameObject _loadedGo) =>
                {
                    // If discard or a newer loadUnit has changed the stored index before this
                    // callback runs, the model goes straight back to the pool. In that case
                    // neither onUnitLoaded nor the completion callback is invoked.
                    if (_m_aiActorIndex != _actorIndex)
                    {
                        _m_iResLoader.pushBackItem(_actorIndex, _loadedGo);
                        return;
                    }
                    _m_goLoaded = _loadedGo;
                    setMyAnimator(_loadedGo.GetComponentInChildren<Animator>());
                    onUnitLoaded(_loadedGo);

                    _onComplete?.Invoke(this);
                });
        }

        protected override void onDiscard()
        {
            if (_m_aiActorIndex != null && _m_goLoaded != null)
            {
                _m_iResLoader.pushBackItem(_m_aiActorIndex, _m_goLoaded);
            }

            _m_aiActorIndex = null;
            _m_goLoaded = null;
            base.onDiscard();
        }

        protected abstract void onUnitLoaded(GameObject _go);
    }
}

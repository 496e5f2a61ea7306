/*
 * Adds model loading to a moving unit: loadUnit asks the resource loader for an object by actor
 * index and, when the loader calls back, attaches its transform and the Animator found by
 * GetComponentInChildren. It then runs the subclass onUnitLoaded hook and the caller's callback.
 * onDiscard hands the object back to the same loader.
 */
using System;

using UnityEngine;

using AL.Grail;
using AL.ASlot;

namespace FENTEDOR.Hotfix
{
    public abstract class TameHorseGameLoadableBaseUnit : TameHorseGameBaseUnit
    {
        private _ITameHorseGameUnitResMgr _m_iResLoader;
        private GActorIndex _m_aiActorIndex;
        private GameObject _m_goLoaded;

        public TameHorseGameLoadableBaseUnit(_ITameHorseGameUnitResMgr _resLoader) { _m_iResLoader = _resLoader; }

        public void loadUnit(GActorIndex _actorIndex, Action<TameHorseGameLoadableBaseUnit> _onComplete = null)
        {
            _m_aiActorIndex = _actorIndex;
            _m_iResLoader.popItem(_m_aiActorIndex, delegate (BasicResIndexInfo _index, GameObject _loadedGo)
            {
                _m_goLoaded = _loadedGo;
                // Order matters: attaching the root pushes the recorded position, and the animator
                // replays trigger and speed, before subclass setup and the caller see the unit.
                setMyRootNode(_loadedGo.transform);
                setMyAnimator(_loadedGo.GetComponentInChildren<Animator>());
                onUnitLoaded(_loadedGo);
                if (_onComplete != null) _onComplete(this);
            });
        }
        protected override void onDiscard()
        {
            // Only an object that actually arrived is handed back; discarding before the callback
            // pushes nothing.
            if (_m_aiActorIndex != null && _m_goLoaded != null) _m_iResLoader.pushBackItem(_m_aiActorIndex, _m_goLoaded);
            _m_aiActorIndex = null;
            _m_goLoaded = null;
            base.onDiscard();
        }
        protected abstract void onUnitLoaded(GameObject _go);
    }
}

/*
 * Drives one enemy target in the archery game: it loads a model into an enemy position slot,
 * counts down a lifetime, shows hit and frozen effects and reports its removal to ArcheryGameMgr.
 * Callers use the loadUnit overload that takes an ArcheryEnemyPos, because onUnitLoaded parents
 * the model under that slot and only then starts the lifetime clock from the enemy config. Each
 * onUpdate ticks the clock, and when time runs out the enemy removes itself and, if the activity
 * has started, asks the server to destroy it. setDeath instead schedules removal after the
 * configured death time, while freezing pauses the slot's animation and pushes the deadline back.
 * onDiscard frees the slot, discards the effects and resets the clock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class ArcheryGameUnitEnemy : ArcheryGameUnitBaseLoadable
    {
        /// <summary>
        /// Slot this enemy occupies, set by the loadUnit overload; it supplies the parent
        /// transform, the hit camera fov and the path animation that freezing and death pause.
        /// </summary>
        private ArcheryEnemyPos _m_unitPosData;
        /// <summary>
        /// Server-side id, written into the slot on load and sent with the destroy request when the
        /// lifetime runs out.
        /// </summary>
        private long            _m_dbId;
        /// <summary>
        /// Config key used to look up the ArcheryEnemyRefObj.
        /// </summary>
        private long            _m_refId;

        /// <summary>
        /// Found by child name after the model loads; stays null if the prefab has no such child.
        /// </summary>
        private Transform _m_uiPosFollow;
        private Transform _m_uiTipPos;
        // 身体 部位 3
        private Transform _m_part3;

        /// <summary>
        /// Effect container under part_3, enabled on load and hidden on death.
        /// </summary>
        private Transform _m_sfx_parent;

        /// <summary>
        /// Animator trigger names are read once from the archeryGameCore config at construction.
        /// </summary>
        private string _m_sEnemyWalkTrigger;
        private string _m_sEnemyDeathTrigger;

        /// <summary>
        /// Hit effects added by showHitSfx and showHitSfx2 once they finish loading; discarded on
        /// death and on discard.
        /// </summary>
        private List<UISfxObj> _m_sfxList;
        /// <summary>
        /// The frozen effect, if any; _addFrozenSfx discards the old one first.
        /// </summary>
        private UISfxObj _m_sfxFrozen;

        // 生命倒计时
        private long _m_remainLifeTimeMs;
        /// <summary>
        /// Absolute deadline on the ALCommon.getNowTimeMill clock; _m_remainLifeTimeMs is
        /// recomputed from it on each tick.
        /// </summary>
        private long _m_lifeDoneTime;
        /// <summary>
        /// Starts true, so onUpdate does nothing until onUnitLoaded calls _setRemainLifeTime; it
        /// goes back to true when the lifetime reaches zero or on discard.
        /// </summary>
        private bool _m_bIsStopTick = true;

        // 生命期标记
        private bool _m_bIsDeath;

        // 敌人配置
        private ArcheryEnemyRefObj _m_enemyRef;

        public GameObject go { get { return _m_goLoaded; } }

        public Transform uiPosFollower { get { return _m_uiPosFollow; } }

        public Transform uiTipPos { get { return _m_uiTipPos; } }

        public long dbId { get { return _m_dbId; } }

        public long refId { get { return _m_refId; } }

        public long remainLifeTimeMs { get { return _m_remainLifeTimeMs; } }

        public bool isDeath { get { return _m_bIsDeath; } }

        // 该敌人被击中时, 相机 fov
        public float hitCameraFov
        {
            get
            {
                // Returns 0 while no slot is set.
                if (_m_unitPosData != null)
                {
                    return _m_unitPosData.getPosFov();
                }
                return 0;
            }
        }

        /// <summary>
        /// The enemy config is looked up once here; a missing config is only logged, and later code
        /// then uses a death delay of 0 and reachSkillSelectFixTime returns false.
        /// </summary>
        public ArcheryGameUnitEnemy(long _id, long _refId,
                                    _IArcheryGameUnitResMgr _resMgr) : base(_resMgr)
        {
            _m_dbId         = _id;
            _m_refId        = _refId;

            _m_sEnemyWalkTrigger    = HotfixRefdataCoreMgr.instance.archeryGameCore.walk_animator_trigger;
            _m_sEnemyDeathTrigger   = HotfixRefdataCoreMgr.instance.archeryGameCore.death_animator_trigger;

            _m_sfxList              = new List<UISfxObj>();

            _m_bIsDeath                 = false;

            _m_enemyRef = HotfixRefdataCoreMgr.instance.archeryEnemyCore.getRef(_refId);
            if (_m_enemyRef == null)
            {
                Debug.LogError("找不到ArcheryEnemyRefObj, refId:   " + _refId);
            }
        }

        public void loadUnit(GActorIndex        _actorIndex,
                             ArcheryEnemyPos    _pos,
                             Action<ArcheryGameUnitBaseLoadable> _onComplete)
        {
            _m_unitPosData = _pos;
            // The slot is tagged with dbId before the base load starts, so it is already marked as
            // occupied while the model loads.
            _m_unitPosData.setEnemyId(_m_dbId);
            loadUnit(_actorIndex, _onComplete);
        }

        protected override void onUnitLoaded(GameObject _go)
        {
            // A failed load or a slot without a GameObject leaves the model unplaced, and the
            // lifetime clock never starts.
            if (_go == null)
            {
                return;
            }

            if (_m_unitPosData == null || _m_unitPosData.go == null)
            {
                return;
            }

            // Resetting the local transform puts the model exactly on the slot's enemy root.
            _go.transform.SetParent(_m_unitPosData.transEnemyRoot);
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = Vector3.one;
            _go.transform.localRotation = Quaternion.Euler(0, 0, 0);

            _m_uiPosFollow = _go.transform.Find("ui_follow");
            _m_uiTipPos = _go.transform.Find("ui_tip_pos");

            // Paths are fixed relative to the prefab; without part_3 the frozen effect is skipped.
            _m_part3 = _go.transform.Find("animator/collider/part_3");
            _m_sfx_parent = _go.transform.Find("animator/collider/part_3/sfx_parent");

            if (_m_sfx_parent != null)
            {
                ALUGUICommon.setGameObjEnable(_m_sfx_parent.gameObject, true);
            }

            // 获取敌人生存时间, 开始倒计时
            var life_time = 0L;
            // With no config, life_time stays 0, so the first tick finds the deadline already
            // passed and removes the enemy.
            var enemyRef = HotfixRefdataCoreMgr.instance.archeryEnemyCore.getRef(_m_refId);
            if (enemyRef != null)
            {
                life_time = enemyRef.enemy_life_time;
            }
            _setRemainLifeTime(life_time);
        }
        protected override void onUpdate()
        {
            base.onUpdate();


            // The countdown runs after the base update on every frame.
            _tickRemainLifeTime();
        }
        protected override void onDiscard()
        {
            base.onDiscard();

            // Id 0 frees the slot; its animation is resumed and then it is disabled.
            _m_unitPosData.setEnemyId(0);
            _m_unitPosData.moveOnAnimation();

            _m_unitPosData.setDisable();
            
            if (_m_sfxList != null)
            {
                foreach (var sfx in _m_sfxList)
                {
                    sfx.discard();
                }
                _m_sfxList.Clear();
            }

            if (_m_sfxFrozen != null)
            {
                _m_sfxFrozen.discard();
            }
            _m_sfxFrozen = null;

            // 恢复默认
            _m_remainLifeTimeMs = 0;
            _m_lifeDoneTime = 0;
            _m_bIsStopTick = true;
        }

        public void setWalk()
        {
            setAnimatorTrigger(_m_sEnemyWalkTrigger);
        }

        /// <summary>
        /// Death freezes the slot's path, removes the frozen effect and restores animator speed 1,
        /// so the death animation plays even if the enemy was frozen.
        /// </summary>
        public void setDeath()
        {
            _m_bIsDeath = true;

            if (_m_unitPosData != null)
            {
                _m_unitPosData.pauseAnimation();
            }

            _removeFrozenSfx();
            // 恢复动画播放
            setAnimatorPlaySpeed(1);

            if (_m_sfxList != null)
            {
                foreach (var sfx in _m_sfxList)
                {
                    sfx.discard();
                }
                _m_sfxList.Clear();
            }

            if (_m_sfx_parent != null)
            {
                ALUGUICommon.setGameObjEnable(_m_sfx_parent.gameObject, false);
            }

            setAnimatorTrigger(_m_sEnemyDeathTrigger);

            // 执行死亡后的表现
            var death_time = _m_enemyRef != null ? _m_enemyRef.death_time / 1000f : 0f;
            MGTask.doInUpdate(() =>
            {
                ArcheryGameMgr.instance.onRemoveTarget(this);
            }, death_time);
        }

        public void setInjured()
        {
            
        }

        /// <summary>
        /// Stops the animator and the slot's path and moves the deadline later by the frozen time,
        /// so frozen time does not use up the lifetime: 2000 ms left plus a 3000 ms freeze leaves
        /// 5000 ms at the next tick.
        /// </summary>
        public void enterFrozen(long _remainFrozenTimeMs)
        {
            _addFrozenSfx();

            setAnimatorPlaySpeed(0);
            if (_m_unitPosData != null)
            {
                _m_unitPosData.pauseAnimation();
            }

            // 冰冻延长时间
            _expandRemainLeftTime(_remainFrozenTimeMs);
        }
        /// <summary>
        /// Resumes the animator and the path; the extended deadline stays as it is.
        /// </summary>
        public void exitFrozen()
        {
            _removeFrozenSfx();

            setAnimatorPlaySpeed(1);
            if (_m_unitPosData != null)
            {
                _m_unitPosData.moveOnAnimation();
            }
        }

        // 展示命中 sfx
        public void showHitSfx(Transform _parent, Vector3 _pos)
        {
            // The effect loads through a callback; once loaded it is placed at world position _pos
            // and kept in _m_sfxList for cleanup.
            UISfxMgr.instance.playUISfx(HotfixConst.ARCHERY_SFX_ARROW_HIT,
                                        _parent,
                                        (_uiSfxObj) =>
                                        {
                                            if (_uiSfxObj == null)
                                            {
                                                return;
                                            }

                                            _uiSfxObj.sfxMono.transform.position = _pos;
                                            _m_sfxList.Add(_uiSfxObj);
                                        });
        }
        public void showHitSfx2(Transform _parent, Vector3 _pos)
        {
            var sfxList = HotfixRefdataCoreMgr.instance.archeryGameCore.hit_shield_sfx_list;
            // Random.Range with int bounds excludes the maximum, so the index lies in 0 to
            // Count-1; the z rotation below is likewise 0 to 359.
            var sfxId   = sfxList[UnityEngine.Random.Range(0, sfxList.Count)];

            UISfxMgr.instance.playUISfx(sfxId, _parent, 
            (_uiSfxObj) =>
            {
                if (_uiSfxObj == null)
                {
                    return;
                }

                _uiSfxObj.sfxMono.transform.position = _pos;
                var cacheRotation = _uiSfxObj.sfxMono.transform.eulerAngles;
                _uiSfxObj.sfxMono.setLocalRotation(new Vector3(cacheRotation.x, cacheRotation.y, UnityEngine.Random.Range(0, 360)));
                _m_sfxList.Add(_uiSfxObj);
            });
        }

        // 到生命周期末尾
        public bool reachSkillSelectFixTime()
        {
            // True once the remaining lifetime drops below the config's skill_select_fix_time;
            // false without a config.
            return _m_enemyRef != null && _m_remainLifeTimeMs < _m_enemyRef.skill_select_fix_time;
        }

        public void setEnable()
        {
            // Does nothing before the model has loaded.
            if (_m_goLoaded == null)
            {
                return;
            }

            ALUGUICommon.setGameObjEnable(_m_goLoaded, true);
        }

        public void setDisable()
        {
            if (_m_goLoaded == null)
            {
                return;
            }

            ALUGUICommon.setGameObjEnable(_m_goLoaded, false);
        }

        // 添加冰冻 sfx
        private void _addFrozenSfx()
        {
            // Discarding first keeps at most one frozen effect across repeated freezes.
            if (_m_sfxFrozen != null)
            {
                _m_sfxFrozen.discard();
            }
            _m_sfxFrozen = null;

            if (_m_part3 == null)
            {
                return;
            }


            // The effect is assigned in the callback when loading finishes; a null result leaves
            // no frozen effect.
            UISfxMgr.instance.playUISfx(HotfixConst.ARCHERY_SFX_SKILL_FROZEN,
                                        _m_part3,
                                        (_uiSfxObj) =>
                                        {
                                        if (_uiSfxObj == null)
                                        {
                                            return;
                                        }

                                        _m_sfxFrozen = _uiSfxObj;
                                        });
        }
        private void _removeFrozenSfx()
        {
            if (_m_sfxFrozen == null)
            {
                return;
            }

            _m_sfxFrozen.discard();
            _m_sfxFrozen = null;
        }

        private void _setRemainLifeTime(long _remainTimeMs)
        {
            // The deadline is now plus the duration: at now 10000 and 5000 ms it becomes 15000.
            _m_lifeDoneTime = _remainTimeMs + ALCommon.getNowTimeMill();
            _m_remainLifeTimeMs = _remainTimeMs;
            _m_bIsStopTick = false;
        }
        private void _expandRemainLeftTime(long _timeMs)
        {
            // Time is added only while the countdown is running with time left.
            if (_m_remainLifeTimeMs <= 0 ||
                _m_bIsStopTick == true)
            {
                return;
            }
            
            var endTime = _m_lifeDoneTime;
            _m_lifeDoneTime = endTime + _timeMs;
        }

        private void _tickRemainLifeTime()
        {
            if (_m_bIsStopTick == true)
            {
                return;
            }
            
            // The remaining time is taken from the clock each tick rather than decremented; it is
            // clamped to 0 and ticking stops, so _dealOnRemainLeftDone runs once per countdown.
            _m_remainLifeTimeMs = _m_lifeDoneTime - ALCommon.getNowTimeMill();
            if (_m_remainLifeTimeMs <= 0)
            {
                _m_bIsStopTick = true;
                _m_remainLifeTimeMs = 0;
                _dealOnRemainLeftDone();
            }
        }

        private void _dealOnRemainLeftDone()
        {
            // The manager is told first, and the server request is sent only while the archery
            // activity is running.
            ArcheryGameMgr.instance.onRemoveTarget(this);

            if (ModelUtil.archeryComponent.checkArcheryActivityStart())
            {
                // 访问服务器
                ModelUtil.archeryComponent.ReqDestroyTarget_209_003(_m_dbId);
            }
        }
    }
}

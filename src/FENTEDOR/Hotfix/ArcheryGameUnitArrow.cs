/*
 * Drives one arrow in the archery game. It loads the arrow's model from a pooled resource loader,
 * then flies it one of two ways: along a curved local-path tween toward a position, or homing
 * toward an enemy at constant speed. Each onUpdate casts a ray across the segment moved since the
 * last frame, and the first hit stops the flight, sticks the arrow to what it struck and sends
 * score tips and a delayed hit request. loadUnit must finish before setParent, setLocalPos or
 * moveTo do anything, because they need the root transform set in its callback. setLocalPos seeds
 * _m_lastPos, the start of the first raycast.
 */
using ALPackage;
using DG.Tweening;
using FENTEDOR.Singleton;
using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ArcheryGameUnitArrow : ArcheryGameUnitBase
    {
        /// <summary>
        /// Used as the height added to the midpoint of the flight path when the configured
        /// deviation is not positive.
        /// </summary>
        private const float default_arrow_ballistic_deviation = 15; //箭的默认弹道偏差距离
        
        private ArcheryGameMgr _m_mainMgr = null;
        private _IArcheryGameUnitResMgr _m_resLoader = null;
        /// <summary>
        /// Kept so onDiscard can return the model to the same pool entry it was popped from.
        /// </summary>
        private GActorIndex _m_aiActorIndex = null;
        private GameObject _m_goLoaded = null;

        public GameObject go => _m_goLoaded;
        protected Transform _m_transRootNode = null;
        /// <summary>
        /// Collects the path tween and the scale tween so that _stopMove and onDiscard can kill
        /// both together.
        /// </summary>
        private TweenContainer _m_tweenerContainer = null;


        private float _m_fMoveSpeed => getMoveSpeed();       //移动速度
        private float _m_fMoveAcceleration => getMoveAcceleration(); //移动加速度
        private float _m_fMoveDeceleration => getMoveDeceleration(); //移动减速度

        private Vector3 _m_targetPos = Vector3.zero;
        /// <summary>
        /// Guards moveTo against starting a second flight; only _stopMove clears it.
        /// </summary>
        private bool _m_bIsMoving = false;
        /// <summary>
        /// True only when the hit had both a live enemy and a named body part; broadcast by
        /// _stopMove.
        /// </summary>
        private bool _m_bIsHitEnemy = false; //是否击中敌人
        /// <summary>
        /// Latches on the first hit so later raycasts, including those caused by the arrow
        /// following its new parent, are ignored.
        /// </summary>
        private bool _m_bIsCollide = false;
        /// <summary>
        /// A positive id shows the skill effect child and a zero id shows the normal one. The id is
        /// also sent with the hit request.
        /// </summary>
        private long _m_useSkillId = 0;
        private long _m_fireAudioId = 0;
        private long _m_hitAudioId = 0;
        /// <summary>
        /// While set, onUpdate steers the arrow toward this enemy each frame; cleared on hit.
        /// </summary>
        private ArcheryGameUnitEnemy _m_moveTarget = null; //移动到敌人位置
        private float _m_skill_arrow_speed = 0; //技能箭的速度（米/秒）
        private GameObject _m_goSkillSfx = null; //技能箭命中的特效对象
        private GameObject _m_goNormalSfx = null; //普通箭命中的特效对象
        private UISfxObj _m_sfxNormal =null; //普通箭命中的特效对象
        
        /// <summary>
        /// Also schedules a removal through the manager 30 seconds after construction. The callback
        /// does nothing once onDiscard has nulled _m_goLoaded.
        /// </summary>
        public ArcheryGameUnitArrow(ArcheryGameMgr _mgr, _IArcheryGameUnitResMgr _resLoader, long _useSkillId)
        {
            this._m_mainMgr = _mgr;
            this._m_resLoader = _resLoader;
            _m_bIsCollide = false;
            _m_bIsHitEnemy = false;
            _m_useSkillId = _useSkillId;
            _m_tweenerContainer = new TweenContainer();
            _m_moveTarget = null;
            // For example, a configured speed of 0 gives 1000 units per second.
            _m_skill_arrow_speed = HotfixRefdataCoreMgr.instance.archeryGameCore.skill_arrow_speed > 0 ? HotfixRefdataCoreMgr.instance.archeryGameCore.skill_arrow_speed : 1000;
            //超过30秒箭还未销毁，直接销毁~
            MGTask.doInUpdate(() =>
            {
                if (this == null || _m_goLoaded == null)
                {
                    return;
                }

                this._m_mainMgr.onRemoveArrow(this);
            }, 30);
        }

        /// <summary>
        /// Pops a model from the pool and, in the callback, caches its root transform. The callback
        /// then enables the effect child matching the skill id; a negative id leaves both children
        /// hidden.
        /// </summary>
        public void loadUnit(GActorIndex _actorIndex, Action<ArcheryGameUnitArrow> _onComplete = null)
        {
            _m_aiActorIndex = _actorIndex;
            _m_resLoader.popItem(_m_aiActorIndex,
                (BasicResIndexInfo _index, GameObject _loadedGo) =>
                {
                    _m_goLoaded = _loadedGo;
                    if (_m_goLoaded != null)
                    {
                        _m_transRootNode = _m_goLoaded.transform;
                        if (_m_transRootNode != null)
                        {
                            Transform transSfxSkill = _m_transRootNode.Find("sfx_skill_parent");
                            if (null != transSfxSkill)
                            {
                                _m_goSkillSfx = transSfxSkill.gameObject;
                                ALUGUICommon.setGameObjEnable(_m_goSkillSfx, _m_useSkillId > 0);
                            }

                            Transform transSfxNormal = _m_transRootNode.Find("sfx_normal_parent");
                            if (null != transSfxNormal)
                            {
                                _m_goNormalSfx = transSfxNormal.gameObject;
                                ALUGUICommon.setGameObjEnable(_m_goNormalSfx, _m_useSkillId==0);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Error~加载失败, actor_id:  " +_actorIndex);
                    }

                    // The base class replays any trigger or speed set before the animator existed.
                    setMyAnimator(_loadedGo.GetComponentInChildren<Animator>());
                    onUnitLoaded(_loadedGo);

                    _onComplete?.Invoke(this);
                });


        }

        /// <summary>
        /// Resets the local position to zero, so the arrow sits at the parent's origin. It is
        /// ignored for a null parent or an unloaded model.
        /// </summary>
        public void setParent(Transform _parent)
        {
            if (_parent == null)
            {
                return;
            }

            if (_m_transRootNode == null)
            {
                Debug.LogError("Error ~~~~~~~~_m_transRootNode == null  ");
                return;
            }

            _m_transRootNode.SetParent(_parent);
            _m_transRootNode.localPosition = Vector3.zero;
        }

        public void setLocalPos(Vector3 _pos)
        {
            if (_m_transRootNode == null)
            {
                return;
            }

            _m_transRootNode.localPosition = _pos;
            // Seeds _m_lastPos with the world position, so the next onUpdate raycast starts here.
            _m_lastPos = _m_transRootNode.position;
        }
        public void setLocalScale(Vector3 _scale)
        {
            if (_m_transRootNode == null)
            {
                return;
            }
            _m_transRootNode.localScale = _scale;
        }

        /// <summary>
        /// Ignored while a flight is running. It plays the fire sound, starts the curved path tween
        /// over arrow_fly_duration seconds and, in parallel, shrinks the scale linearly to 0.6 over
        /// the same time. When the path completes, _stopMove ends the flight.
        /// </summary>
        public void moveTo(Vector3 _targetPos)
        {
            if (_m_bIsMoving)
            {
                return;
            }

            _m_targetPos = _targetPos;

            _m_fireAudioId = PlayerAudioMgr.instance.playClip(HotfixConst.ARCHERY_AUDIO_ID_ARROW_FIRE);
            _m_bIsMoving = true;
            
            var duration = HotfixRefdataCoreMgr.instance.archeryGameCore.arrow_fly_duration;
            _doLocalPath(_targetPos, duration, () =>
            {
                _stopMove();
            });

            if (_m_tweenerContainer != null)
            {
                // Only the x scale is read, and the tween writes a uniform scale, so any
                // non-uniform scale is lost from the first step.
                _m_tmpScale = _m_transRootNode.transform.localScale.x;
                _m_tweenerContainer.regDoTween(DOTween.To(
                        () => { return _m_tmpScale; },
                        (_scale) =>
                        {
                            _m_tmpScale = _scale;
                            _m_transRootNode.transform.localScale = Vector3.one * _m_tmpScale;
                        }, 0.6f,
                        duration)
                    .SetEase(Ease.Linear));
            }
        }

     

        /// <summary>
        /// Starts a homing flight with no tween; onUpdate does the movement. The flight ends only
        /// through a hit or the manager's removal.
        /// </summary>
        public void moveTo(ArcheryGameUnitEnemy _target)
        {
            if (_target == null || _m_bIsMoving)
                return;

            _m_moveTarget = _target; //设置移动目标
            _m_bIsMoving = true;

            _m_fireAudioId = PlayerAudioMgr.instance.playClip(HotfixConst.ARCHERY_AUDIO_ID_ARROW_FIRE);
            return;
        }

        /// <summary>
        /// Called both from path completion and from a hit; the _m_bIsMoving guard makes the second
        /// call a no-op, so SHOOTING_DONE is sent once.
        /// </summary>
        private void _stopMove()
        {
            if (!_m_bIsMoving)
            {
                return;
            }

            _m_bIsMoving = false;
            if (_m_tweenerContainer != null)
            {
                _m_tweenerContainer.killAllDoTween();
            }

            ALUGUICommon.setGameObjEnable(_m_goSkillSfx, false);
            ALUGUICommon.setGameObjEnable(_m_goNormalSfx, false);
            ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SHOOTING_DONE, _m_bIsHitEnemy);
        }

        /// <summary>
        /// Maps the collider names part_1 to part_3 to body part ids 1 to 3. Any other collider
        /// moves the arrow under the map root.
        /// </summary>
        private void _onHitDealer(RaycastHit _hitInfo)
        {
            if (_m_bIsCollide)
            {
                return;
            }

            long enemyDbId = 0;
            long bodyPartId = 0;
            if (_hitInfo.collider.gameObject.name == "part_1")
            {
                bodyPartId = 1;
            }
            else if (_hitInfo.collider.gameObject.name == "part_2")
            {
                bodyPartId = 2;
            }
            else if (_hitInfo.collider.gameObject.name == "part_3")
            {
                bodyPartId = 3;
            }
            else
            {
                _m_transRootNode.SetParent(_m_mainMgr.transMapRoot);
            }

            // Requires the struck collider to sit at least three levels below the enemy's root
            // object, whose great-grandparent is looked up.
            ArcheryGameUnitEnemy hitEnemyGo = ArcheryGameMgr.instance.getEnemyUnitByGameObject(_hitInfo.transform.parent.parent.parent.gameObject);
            if (hitEnemyGo != null && !hitEnemyGo.isDeath)
            {
                enemyDbId = hitEnemyGo.dbId;

                
                //生成击中特效
                hitEnemyGo.showHitSfx(_hitInfo.collider.transform, _hitInfo.point);
                hitEnemyGo.showHitSfx2(_hitInfo.collider.transform, _hitInfo.point);
            }

            // For example, striking a live enemy's collider that is not a named part gives
            // enemyDbId > 0 but bodyPartId 0, so it counts as a miss and plays no hit sound.
            _m_bIsHitEnemy = enemyDbId > 0 && bodyPartId > 0;

            
            if (_m_bIsHitEnemy)
            {
                _m_hitAudioId = PlayerAudioMgr.instance.playClip(HotfixConst.ARCHERY_AUDIO_ID_ARROW_HIT);
            }
                
            // _stopMove kills the tweens before the position is snapped to the hit point, so no
            // tween step overwrites it.
            _m_bIsCollide = true;
            _m_moveTarget = null;
            _stopMove();
            _m_transRootNode.position = _hitInfo.point;
            
            bool showHitFeature = false;
            // Dead enemies leave enemyDbId at 0, so only a live enemy gets the camera hit effect
            // and becomes the arrow's parent, which lets the arrow follow that collider.
            if (enemyDbId > 0 && hitEnemyGo != null)
            {
                ArcheryGameMgr.instance.setHit(hitEnemyGo.hitCameraFov, _hitInfo.point);
                showHitFeature = true;
                _m_transRootNode.SetParent(_hitInfo.collider.transform);
            }

            // _isSkill comes back true when the hit is predicted to kill. Such an arrow is removed
            // at once; any other arrow is removed after arrow_life_time_after_hit_ms.
            _showHitTips(hitEnemyGo, bodyPartId, showHitFeature,out var _isSkill);
            if (_isSkill)
            {
                _m_mainMgr.onRemoveArrow(this);
                return;
            }
            
            //在一定的时间后销毁
            MGTask.doInUpdate(() =>
            {
                if (this == null || _m_goLoaded == null)
                {
                    return;
                }

                this._m_mainMgr.onRemoveArrow(this);
            }, HotfixRefdataCoreMgr.instance.archeryGameCore.arrow_life_time_after_hit_ms / 1000f);
        }

        /// <summary>
        /// Does nothing without an entered stage instance. A body part with an enemy hit row yields
        /// realDamage = injury + stage_add_damage. For example, hp 50, injury 40 and stage bonus 10
        /// give 50 - 50 &lt;= 0, so killScore becomes the instance's kill_score. Without a row,
        /// including a named part whose lookup returns null, the shot scores not_hit_base_score.
        /// </summary>
        private void _showHitTips(ArcheryGameUnitEnemy _enemyUnit, long _bodyPardId, bool _showHitFeature, out bool _isSkill)
        {
            
            ArcheryStageInstanceRefObj instanceRefObj = ModelUtil.archeryComponent.enterStageInstance;
            if (instanceRefObj == null)
            {
                _isSkill = false;
                return;
            }

            int scoreDamage = 0;
            int killScore = 0;
            int baseScore = 0;
            int realDamage = 0;
            Vector3 worldPos = Vector3.zero;
            ArcheryEnemyHitRefObj enemyHitRefObj = null;
            if (_bodyPardId > 0)
            {
                if (_enemyUnit != null)
                {
                    enemyHitRefObj = HotfixRefdataCoreMgr.instance.getArcheryEnemyHitRefObj(_enemyUnit.refId, _bodyPardId);
                    if (_enemyUnit.uiTipPos != null)
                    {
                        worldPos = _enemyUnit.uiTipPos.position;
                    }
                }
            }

            string hitEnemyName = string.Empty;
         
            if (enemyHitRefObj != null)
            {
                realDamage = enemyHitRefObj.injury + instanceRefObj.stage_add_damage;
                scoreDamage = enemyHitRefObj.score;
                ArcheryEnemyInfo enemyInfo = ModelUtil.archeryComponent.getEnemyInfo(_enemyUnit.dbId);
                if (enemyInfo != null)
                {
                    
                    if (enemyInfo.hp - realDamage <= 0)
                    {
                        killScore = enemyInfo.instanceRefObj != null ? enemyInfo.instanceRefObj.kill_score : 0;
                    }
                  
                    hitEnemyName = TextTranslate.instance.getLanguage(enemyInfo.refObj.name);
                }
            }
            else
            {
                if (ModelUtil.archeryComponent.enterStageInstance != null)
                {
                    baseScore = ModelUtil.archeryComponent.enterStageInstance.not_hit_base_score;
                }
            }

            // On a predicted kill, the enemy is marked dead locally before the delayed hit request
            // is sent.
            _isSkill = killScore > 0;
            long enemyDbId = _enemyUnit != null ? _enemyUnit.dbId : 0;
            if (_isSkill)
            {
                var arrowEnemy = ArcheryGameMgr.instance.getEnemyUnitByDbId(enemyDbId);
                if (arrowEnemy!=null)
                {
                    arrowEnemy.setDeath();
                }
            }
            //发送消息显示命中的部位文本
            ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_FIRE_FLY_TIPS, worldPos,enemyHitRefObj, scoreDamage, killScore, baseScore, _bodyPardId,hitEnemyName);

            // For example, a hit-feature delay of 300 ms and a perfect-tip time of 500 ms on body
            // part 1 send the perfect tip at 0.5 s. The position tip and the hit request then go
            // out at 0.8 s.
            float delayShowHitFeatureTime = HotfixRefdataCoreMgr.instance.archeryGameCore.hit_feature_delay_show_ms / 1000f;
            if (_bodyPardId == 1)
            {
                if (_enemyUnit != null && _enemyUnit.go != null)
                {
                    float delayShowBufferTime = HotfixRefdataCoreMgr.instance.archeryGameCore.hit_perfect_tip_show_ms / 1000f;
                    delayShowHitFeatureTime+=delayShowBufferTime;
               
                
                    MGTask.doInUpdate(() =>
                    {
                        ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_HIT_PERFECT_TIP, _enemyUnit.go.transform.position);
                    }, delayShowBufferTime);
                }
            }
            

            //弹道命中视觉反馈回复~
            if (_showHitFeature)
            {
                MGTask.doInUpdate(() =>
                {
                    ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_HIT_POS_TIP, _bodyPardId, hitEnemyName);
                }, delayShowHitFeatureTime);
            }

            //请求命中目标
            MGTask.doInUpdate(() =>
            {
                // This request is sent on misses as well, with enemy id 0 and body part 0.
                ModelUtil.archeryComponent.ReqArcheryHitTarget_209_004(enemyDbId, _bodyPardId, _m_useSkillId);
            }, delayShowHitFeatureTime);
           
        }

        /// <summary>
        /// Two steps run per frame: an optional homing step, then a swept raycast from the previous
        /// position to the current one.
        /// </summary>
        protected override void onUpdate()
        {
            base.onUpdate();
            if (_m_transRootNode == null)
            {
                return;
            }

            if (_m_moveTarget != null)
            {
                tmpTargetPos = _m_moveTarget.uiPosFollower.transform.position;

                // 计算方向
                Vector3 transPos = _m_transRootNode.position;
                // The direction is recomputed every frame. For example, 1000 units per second at
                // 0.016 s moves the arrow 16 units. An overshoot turns back on the next frame, and
                // the sweep still catches the crossing.
                Vector3 direction = (tmpTargetPos - transPos).normalized;
               
                // 计算速度向量（速度 * 方向）
                _m_transRootNode.transform.position += _m_skill_arrow_speed * Time.deltaTime * direction;
            }

            //物体已移动
            if (_m_lastPos != _m_transRootNode.position)
            {
                //存储开始位置
                Vector3 startPos = _m_lastPos;
                RaycastHit hit;

                // Orientation is only updated while moving, so a stuck arrow keeps its angle as it
                // follows its parent.
                Vector3 direction = (_m_transRootNode.position - _m_lastPos).normalized;
                if (_m_bIsMoving)
                {
                    _m_transRootNode.LookAt(_m_transRootNode.position + direction);
                }

                // The ray is exactly as long as this frame's movement, so a fast arrow cannot skip
                // a thin collider between frames. The mask keeps the test to archery layers.
                float distance = (_m_transRootNode.position - _m_lastPos).magnitude;
                //使用射线检测物体是否穿过某点 使用layer mask 过滤掉不是箭靶目标对象
                var isHit = Physics.Raycast(startPos, direction, out hit, distance, HotfixConst.Mask_archery_arrow_mask_scene);
                Debug.DrawLine(startPos, _m_transRootNode.position, Color.green, 3);
                if (isHit)
                {
                    _onHitDealer(hit);
                }
            }

            // This is updated every frame, even with no movement, so each sweep covers only one
            // frame of motion.
            _m_lastPos = _m_transRootNode.position;
        }

        /// <summary>
        /// Stops both sounds, returns the model to the pool and kills the tweens. Nulling
        /// _m_goLoaded turns the pending removal callbacks into no-ops.
        /// </summary>
        protected override void onDiscard()
        {
            PlayerAudioMgr.instance.stopClip(_m_fireAudioId);
            PlayerAudioMgr.instance.stopClip(_m_hitAudioId);
            if (_m_aiActorIndex != null && _m_goLoaded != null)
            {
                _m_resLoader.pushBackItem(_m_aiActorIndex, _m_goLoaded);
            }

            _m_aiActorIndex = null;
            _m_goLoaded = null;

            if (_m_tweenerContainer != null)
            {
                _m_tweenerContainer.killAllDoTween();
            }

            _m_targetPos = Vector3.zero;
        }

        private Vector3 tmpTweenMovePos = Vector3.zero;
        private Vector3 tmpTargetPos = Vector3.zero;

        /// <summary>
        /// Builds a three-point Catmull-Rom path in local space: the start, the midpoint raised by
        /// the deviation on y, and the target. For example, start (0,0,0), target (0,0,100) and
        /// deviation 15 give a midpoint of (0,15,50). The ease is linear.
        /// </summary>
        private
            void _doLocalPath(Vector3 _targetPos, float _durationTimeSec, Action _onComplete = null)
        {
            var ballisticDeviation = HotfixRefdataCoreMgr.instance.archeryGameCore.arrow_ballistic_deviation > 0 ? HotfixRefdataCoreMgr.instance.archeryGameCore.arrow_ballistic_deviation : default_arrow_ballistic_deviation;
            var path = new Vector3[]
            {
                (_m_transRootNode).transform.localPosition,
                new Vector3((_targetPos.x + _m_transRootNode.transform.localPosition.x) / 2,
                    (_targetPos.y + _m_transRootNode.transform.localPosition.y) / 2 + ballisticDeviation,
                    (_targetPos.z + _m_transRootNode.transform.localPosition.z) / 2),
                _targetPos
            };
            if (_m_tweenerContainer != null)
            {
                _m_tweenerContainer.regDoTween(_m_transRootNode
                    .DOLocalPath(path, _durationTimeSec, PathType.CatmullRom)
                    .SetEase(Ease.Linear)
                    .OnComplete(() => { _onComplete.Invoke(); }));
            }
        }

        /// <summary>
        /// Backs _m_fMoveSpeed; the value is read from config on every access, as it is for the
        /// acceleration and deceleration properties.
        /// </summary>
        private float getMoveSpeed()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_speed;
        }

        private float getMoveAcceleration()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_acceleration;
        }

        private float getMoveDeceleration()
        {
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.lasso_move_deceleration;
        }
        private void onUnitLoaded(GameObject _go)
        {
            if (_go == null)
            {
                return;
            }
        }

        private float doTweenValue = 0;
        /// <summary>
        /// Scratch value driven by the scale tween in moveTo.
        /// </summary>
        private float _m_tmpScale = 0;
        /// <summary>
        /// World position at the end of the previous onUpdate, or as set by setLocalPos; the start
        /// of each swept raycast.
        /// </summary>
        private Vector3 _m_lastPos = Vector3.zero;
    }
}

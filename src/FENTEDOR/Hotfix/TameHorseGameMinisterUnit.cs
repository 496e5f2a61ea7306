/*
 * Drives a computer-controlled lasso thrower whose actor model is picked at random and loaded
 * through the resource loader passed to the constructor. Animator trigger names and the throw
 * delay are read from tameHorseGameCore once, at construction. Move speed, acceleration and
 * deceleration are read again on every call. Callers set the track origin, the caught horse and an
 * offset-move origin. startOffsetMove then wanders around that origin by feeding random targets to
 * moveTo until stopOffsetMove or discard clears the flag, and while it wanders, fixed motion
 * values replace the configured ones.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 驯马游戏 管家单位
    /// </summary>
    public class TameHorseGameMinisterUnit : TameHorseGameLoadableBaseUnit
    {
        #region 私有属性
        /// <summary>
        /// Bone found by name in onUnitLoaded; handPos dereferences it, so handPos is only usable
        /// once the unit has loaded.
        /// </summary>
        private Transform _m_transHandPoint;
        /// <summary> 奔跑状态参数 </summary>
        private string _m_refsRunningTrigger;
        /// <summary> 静止状态参数 </summary>
        private string _m_refsStandbyTrigger;
        /// <summary> 投掷套索-中 </summary>
        private string _m_refsThrowLassoMTrigger;
        /// <summary> 投掷套索动画的等待时间 </summary>
        private float _m_reffThrowAnimWait;
        /// <summary> 当前抓到的马 </summary>
        private TameHorseGameHorseUnit _m_uCatchedHorse;
        /// <summary> 赛道原点 </summary>
        private Vector3 _m_vOriginPos;
        /// <summary> 偏移移动的原点 </summary>
        private Vector3 _m_fOffsetMoveOriginPos;

        /// <summary> 是否正在偏移移动 </summary>
        private bool _m_bStartOffsetMove;
        #endregion
        #region 公开属性
        /// <summary> 赛道原点 </summary>
        public Vector3 originPos => _m_vOriginPos;
        /// <summary> 套索的方向向量（前向） </summary>
        public Vector3 lassoForward => _m_transRootNode.forward;
        /// <summary> 手的位置 </summary>
        public Vector3 handPos => _m_transHandPoint.position;
        /// <summary> 当前抓到的马 </summary>
        public TameHorseGameHorseUnit catchedHorse => _m_uCatchedHorse;
        #endregion

        #region 构造方法

        public TameHorseGameMinisterUnit(
            _ITameHorseGameUnitResMgr _resLoader
        ) : base(_resLoader)
        {
            // These values are cached here, so changes to tameHorseGameCore after construction do
            // not reach this unit.
            _m_refsRunningTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.running_animator_trigger;
            _m_refsStandbyTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.standby_animator_trigger;
            _m_refsThrowLassoMTrigger = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_M_trigger;
            _m_reffThrowAnimWait = HotfixRefdataCoreMgr.instance.tameHorseGameCore.throw_lasso_animation_time;
        }
        #endregion
        #region 公开方法
        /// <summary>
        /// 加载单位，外部只是获得一个回调，不需要真正介入这个对象的管理权
        /// </summary>
        /// <param name="_complete"></param>
        public void loadUnit(System.Action<TameHorseGameLoadableBaseUnit> _complete)
        {
            // 这里的actor是随机的
            loadUnit(HotfixRefdataCoreMgr.instance.tameHorseGameCore.getRandomMinisterActor(), _complete);
        }
        /// <summary>
        /// 奔跑
        /// </summary>
        public void setRunning()
        {
            setAnimatorTrigger(_m_refsRunningTrigger);
        }
        /// <summary>
        /// 静止
        /// </summary>
        public void setStop()
        {
            setAnimatorTrigger(_m_refsStandbyTrigger);
        }
        /// <summary>
        /// 开始偏移移动
        /// </summary>
        public void startOffsetMove()
        {
            // The flag must be set before _offsetMove runs, because _offsetMove returns at once
            // while it is false.
            _m_bStartOffsetMove = true;
            _offsetMove();
        }
        /// <summary>
        /// 停止偏移移动
        /// </summary>
        public void stopOffsetMove()
        {
            // Only clears the flag and does not touch a move already under way; the wandering
            // chain ends the next time _offsetMove is called and finds the flag false.
            _m_bStartOffsetMove = false;
        }
        /// <summary>
        /// 投掷套索
        /// </summary>
        public void throwLasso(float _lassoDir, System.Action _onThrowPoint)
        {
            setAnimatorTrigger(_m_refsThrowLassoMTrigger);
            // _onThrowPoint fires after throw_lasso_animation_time through MGTask, not from an
            // animation event, so its timing depends only on that configured wait; this unit
            // always plays the middle throw trigger.
            MGTask.doInUpdate(() =>
            {
                _onThrowPoint?.Invoke();
            }, _m_reffThrowAnimWait, false);
        }
        /// <summary>
        /// 设置赛道原点
        /// </summary>
        /// <param name="_originPos"></param>
        public void setOriginPos(Vector3 _originPos)
        {
            _m_vOriginPos = _originPos;
        }
        /// <summary>
        /// 设置当前抓到的马
        /// </summary>
        /// <param name="_catchedHorse"></param>
        public void setCatchedHorse(TameHorseGameHorseUnit _catchedHorse)
        {
            _m_uCatchedHorse = _catchedHorse;
        }

        /// <summary>
        /// 设置偏移移动的原点
        /// </summary>
        /// <param name="_originPos"></param>
        public void setOffsetMoveOriginPos(Vector3 _originPos)
        {
            _m_fOffsetMoveOriginPos = _originPos;
        }
        #endregion
        #region 重写的方法
        /// <summary>
        /// 丢弃
        /// </summary>
        protected override void onDiscard()
        {
            //管家可能会持有别的游戏对象，在释放前要主动释放一下
            _m_uCatchedHorse = null;
            // Clearing the flag before the base discard ends the wandering chain the next time its
            // callback runs.
            _m_bStartOffsetMove = false;
            base.onDiscard();
        }
        /// <summary>
        /// 获取移动速度
        /// </summary>
        /// <returns></returns>
        protected override float getMoveSpeed()
        {
            // While offset-moving, the fixed speed 5, acceleration 2 and deceleration 2 replace
            // the configured minister values; the two getters below follow the same flag.
            if (_m_bStartOffsetMove)
            {
                return 5f;
            }
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.minister_move_speed;
        }
        /// <summary>
        /// 获取移动加速度
        /// </summary>
        /// <returns></returns>
        protected override float getMoveAcceleration()
        {
            if (_m_bStartOffsetMove)
            {
                return 2f;
            }
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.minister_move_acceleration;
        }
        /// <summary>
        /// 获取移动减速度
        /// </summary>
        /// <returns></returns>
        protected override float getMoveDeceleration()
        {
            if (_m_bStartOffsetMove)
            {
                return 2f;
            }
            return HotfixRefdataCoreMgr.instance.tameHorseGameCore.minister_move_deceleration;
        }
        protected override void onUnitLoaded(GameObject _go)
        {
            var recursiveObject = new RecursiveGameObject(_go, null);
            // Walks the loaded model by child names; a model without this exact hierarchy leaves
            // the hand bone unresolved.
            _m_transHandPoint = recursiveObject["Hunting_01"]["Bip002 R Finger1"].transform;
        }
        #endregion
        #region 自己的方法
        /// <summary>
        /// 偏移移动
        /// </summary>
        private void _offsetMove()
        {
            if (!_m_bStartOffsetMove)
            {
                return;
            }

            // 将点限制在圆心为原点的范围内，自己计算X和Z
            var normalPoint = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0f, HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_width);
            // insideUnitCircle has length at most 1 and is scaled by a random value up to
            // horse_width, so the target lies within horse_width of the offset origin on X and Z
            // at its height, e.g. circle point (0.5, 0.5) times 1.0 gives an offset of (0.5, 0,
            // 0.5).
            var newPos = _m_fOffsetMoveOriginPos + new Vector3(normalPoint.x, 0f, normalPoint.y);
            // _offsetMove is handed to moveTo as its callback, so each time that callback runs a
            // fresh point is chosen; the flag is the only thing that ends the chain.
            moveTo(newPos, _offsetMove);
        }

        #endregion
    }
}

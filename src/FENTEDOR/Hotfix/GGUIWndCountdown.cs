/*
 * Runs a countdown overlay from a per-frame task. Showing the window starts the task and plays the
 * show animation; hiding or discarding stops it. Each frame compares a stored end time with
 * Time.realtimeSinceStartup in whole seconds. The number is redrawn only when that whole-second
 * value changes and has fallen within the display window. At zero the countdown stops and fires a
 * one-shot quit callback, which the close button can also fire.
 */
using System;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{

    public class GGUIWndCountdown : NPGGUISubWndCustom
    {

        #region 布局

        public TextEx txtTime;
        public TextEx txtContent;
        public Animation wndAnimation;
        public Animation countdownAnimation;
        public GameObject textPos;
        public GameObject btnClose;
        public GameObject[] goShowList;
        public int countDownTimeSec;
        public string showAnimName;
        public string countdownAnimName;

        #endregion

        #region 变量

        /// <summary>
        /// True while no countdown should tick. _onTimerUpdate checks it before anything else.
        /// </summary>
        bool _m_bIsStop = true;
        /// <summary>
        /// Absolute end time in seconds on the Time.realtimeSinceStartup clock, because
        /// _onTimerUpdate subtracts that clock from it.
        /// </summary>
        long _m_lCountdownTime;
        /// <summary>
        /// Remaining seconds at or below which the number is displayed.
        /// </summary>
        long _m_lShowTime;
        long _m_lCurLeftTime;
        /// <summary>
        /// Last whole-second remainder seen, so the number and its animation refresh once per
        /// second rather than every frame.
        /// </summary>
        long _m_lLastLeftTime;
        /// <summary>
        /// One-shot quit action. It is cleared before each invocation, so it runs at most once per
        /// assignment.
        /// </summary>
        Action _m_dQuitCallBack;
        NPMonoTaskFrameCall _m_ftFrameTask;
        #endregion

        #region NPGGUISubWndCustom


        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="_wnd"></param>
        public GGUIWndCountdown(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }


        /// <summary>
        /// 子窗体添加自己的显示逻辑
        /// </summary>
        protected override void _onShowWnd()
        {
            _m_bIsStop = false;
            _initUpdateTask();
            _showAnim(wndAnimation, showAnimName);
        }

        /// <summary>
        /// 子窗体添加自己的关闭逻辑
        /// </summary>
        protected override void _onHideWnd()
        {
            _m_bIsStop = true;
            _discardUpdateTask();
        }



        /// <summary>
        /// 重置
        /// </summary>
        protected override void _onReset()
        {

        }



        protected override void _onDiscard()
        {
            _m_dQuitCallBack = null;
            _discardUpdateTask();
        }

        /// <summary>
        /// on init done
        /// </summary>
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            txtTime = wnd.GetSingleProperty("txtTime") as TextEx;
            txtContent = wnd.GetSingleProperty("txtContent") as TextEx;
            wndAnimation = wnd.GetSingleProperty("wndAnimation") as Animation;
            countdownAnimation = wnd.GetSingleProperty("countdownAnimation") as Animation;
            textPos = wnd.GetSingleProperty("textPos") as GameObject;
            btnClose = wnd.GetSingleProperty("btnClose") as GameObject;
            goShowList = wnd.GetMultipleProperty("goShowList", typeof(GameObject)) as GameObject[];
            countDownTimeSec = wnd.GetSingleIntProperty("countDownTimeSec");
            showAnimName = wnd.GetSingleStringProperty("showAnimName");
            countdownAnimName = wnd.GetSingleStringProperty("countdownAnimName");

            _m_dQuitCallBack = null;
            // The count elements stay hidden until the first number is drawn.
            goShowList.setGameObjEnable(false);
            //添加监听
            MGUtil.combineBtnClick(btnClose, _onClickCloseButton);
        }

        #endregion

        #region func

        /// <summary>
        /// 显示倒计时窗体
        /// </summary>
        /// <param name="_countDownTime">倒计时结束的时间点 (秒)</param>
        /// <param name="_showTime">开始切换为倒计时显示的剩余时长 (秒)</param>
        public void showWnd(long _countDownTime, int _showTime, Action _onQuitAction)
        {
            // A null action keeps any callback set earlier instead of clearing it.
            if( _onQuitAction != null )
            {
                _m_dQuitCallBack = _onQuitAction;
            }
            _m_lShowTime = _showTime;
            _m_lCountdownTime = _countDownTime;
            _m_bIsStop = false;
            showWnd();
        }

        /// <summary>
        /// 直接使用界面设置的配置进行显示
        /// </summary>
        /// <param name="_onQuitAction"></param>
        public void setInfoAndShowWnd(Action _onQuitAction = null)
        {
            if( _onQuitAction != null )
            {
                _m_dQuitCallBack = _onQuitAction;
            }
            //1.往前加 应该是为了更方便的去管理倒计时的长度
            _m_lCountdownTime = countDownTimeSec + 1 + (long)Time.realtimeSinceStartup;
            _m_lShowTime = countDownTimeSec;
            _m_bIsStop = false;
            showWnd();
        }

        /// <summary>
        /// 设置倒计时的文本
        /// </summary>
        /// <param name="_content"></param>
        public void setContent(string _content)
        {
            ALUGUICommon.setLabelTxt(txtContent, _content);
        }

        #endregion

        #region private

        /// <summary>
        /// Writes the whole-second value, reveals goShowList, and replays the countdown animation
        /// for each new number.
        /// </summary>
        private void showCountdownTime(int _timeSec)
        {
            if (null == wnd)
            {
                return;
            }
            ALUGUICommon.setLabelTxt(txtTime, _timeSec);
            goShowList.setGameObjEnable(true);
            _showAnim(countdownAnimation, countdownAnimName);
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        /// <param name="_anim"> 动作对象 </param>
        /// <param name="_animName"> 动画名称 </param>
        private void _showAnim(Animation _anim, string _animName)
        {
            if (null == _anim || string.IsNullOrEmpty(_animName))
                return;
            _anim.ForcePlay(_animName);
        }

        //移除逻辑帧回调
        private void _discardUpdateTask()
        {
            if(_m_ftFrameTask != null)
            {
                _m_ftFrameTask.discard();
            }
            _m_ftFrameTask = null;
        }

        //初始化逻辑帧回调
        private void _initUpdateTask()
        {
            // Dropping any existing task first keeps repeated shows from running two frame
            // callbacks at once.
            _discardUpdateTask();
            _m_ftFrameTask = NPMonoTaskFrameCall.makeFrameTask(_onTimerUpdate);
        }




        private void _onTimerUpdate()
        {
            if (_m_bIsStop)
            {
                return;
            }

            // The cast truncates the clock, so every remainder is a whole number of seconds.
            _m_lCurLeftTime = _m_lCountdownTime - (long)Time.realtimeSinceStartup;

            if (_m_lCurLeftTime <= 0)
            {
                // Stopping before the callback means later frames return at once, even if the
                // callback leaves the window visible.
                _m_bIsStop = true;
                //倒计时播放完毕后,触发回调
                Action quitCallBack = _m_dQuitCallBack;
                _m_dQuitCallBack = null;
                if (quitCallBack != null)
                {
                    quitCallBack();
                }
                return;
            }

            if (_m_lLastLeftTime != _m_lCurLeftTime)
            {
                _m_lLastLeftTime = _m_lCurLeftTime;
                // Example: with a show time of 3, a remainder of 5 is recorded but not drawn,
                // while a remainder of 3 is drawn.
                if (_m_lShowTime >= _m_lCurLeftTime)
                {
                    showCountdownTime((int)_m_lCurLeftTime);
                }
            }
        }

        /// <summary>
        /// Fires the same one-shot callback without stopping the timer. Once it has been cleared,
        /// expiry finds nothing left to call.
        /// </summary>
        private void _onClickCloseButton(GameObject _go)
        {
            Action quitCallBack = _m_dQuitCallBack;
            _m_dQuitCallBack = null;
            if (quitCallBack != null)
            {
                quitCallBack();
            }
        }

        #endregion
    }
}

/*
 * Drives a plate of fruit sub-windows in a fruit-cutting game. It builds one GGUIWndFruit per skin
 * from the fruitMonoList property and binds each one to plate data. While a knife flies, every
 * onKnifeFly call tests the knife against each uncut fruit, and launchKnifeEnd sends the hit
 * indices when the throw ends. The expected order is setFruitPlatData, then launchKnife to reset
 * the hit list, then repeated onKnifeFly calls, then launchKnifeEnd. The shared state is
 * _m_fruitPlateInfo.fruitsList: a value above zero marks a fruit still on the plate, and both the
 * collision loop and the per-frame rotation task skip entries that are zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FENTEDOR.CustomUI;
using Object = UnityEngine.Object;
using ALPackage;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndFruitPlate : NPGGUIPrefabSubWndCustom
    {
        #region public
        /// <summary>
        /// Returns 0 when no plate data or plate reference object is set, so 0 reads as "no plate".
        /// </summary>
        public long nowPlateId
        {
            get
            {
                if (_m_fruitPlateInfo != null && _m_fruitPlateInfo.fruitsPlateRefObj != null)
                {
                    return _m_fruitPlateInfo.fruitsPlateRefObj.id;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy. It is null until the first launchKnife call,
        /// and again after discard or a low-frame abort.
        /// </summary>
        public List<int> cutFruitIndexList
        {
            get
            {
                return _m_lCutFruitIndexList;
            }
        }

        public RectTransform fruitParent;
        public FENTEDOR.CustomUI.GUIMonoSkin[] fruitMonoList;
        /// <summary>
        /// Invoked with the id a fruit window reports when its fly animation ends; _refreshFruitWnd
        /// wires each fruit to forward into it.
        /// </summary>
        public Action<long> onFruitFlyEnd;
        /// <summary>
        /// Invoked when onKnifeFly sees a frame longer than one second and aborts the throw.
        /// </summary>
        public Action onFrameLow;
        #endregion private

        #region  protected
        /// <summary>
        /// Slot array indexed the same way as fruitMonoList and fruitsList; a slot stays null when
        /// its skin is missing or window creation failed.
        /// </summary>
        private GGUIWndFruit[] _m_lFruitWndList;
        private FruitPlateInfo _m_fruitPlateInfo;
        private long _m_lKnifeId;
        /// <summary>
        /// Knife radius that the collision tests add to each fruit's own fruitCutRange.
        /// </summary>
        private float _m_lKnifeCutRange;
        private List<int> _m_lCutFruitIndexList;
        /// <summary>
        /// Knife world position saved at the end of the previous onKnifeFly call and used by the
        /// low-frame sweep.
        /// </summary>
        private Vector3 preFrameKnifePosition;
        private RectTransform _m_tFlyParent;
        private List<Transform> _m_lFruitFlyTargetList;
        #endregion protected

        #region 底层调用
        /// <summary>
        /// The game object given here is the space both collision tests convert knife and fruit
        /// positions into; while it is null every collision check returns false.
        /// </summary>
        public GGUIWndFruitPlate(string _monoAssetPath, string _monoObjName, Transform _parent, UnityEngine.GameObject _gameParent)
            : base(_monoAssetPath, _monoObjName, _parent)
        {
            _m_gameObj = _gameParent;
        }

        protected override void _onShowWndMG()
        {
            // Rotation runs as a per-frame task only while the window is shown; _onHideWnd and
            // _onDiscard discard it.
            _initFruitRotationTask();
        }

        protected override void _onHideWnd()
        {
            for (int i = 0; i < _m_lFruitWndList.Length; i++)
            {
                GGUIWndFruit fruit = _m_lFruitWndList[i];
                if (fruit != null)
                {
                    fruit.hideWnd();
                }
            }
            _discardFruitRotationTask();
            _m_lCutFruitIndexList?.Clear();
        }

        protected override void _onReset()
        {
            _m_lCutFruitIndexList?.Clear();
        }

        protected override void _onDiscard()
        {
            _discardFruitRotationTask();
            _discardFruitWndList();
            _m_lCutFruitIndexList?.Clear();
            // With the list null, launchKnifeEnd returns early and sends nothing until launchKnife
            // creates a new list.
            _m_lCutFruitIndexList = null;
            onFruitFlyEnd = null;
            onFrameLow = null;
        }

        #endregion 底层调用

        #region 组件相关
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.fruitParent = (this.wnd.GetSingleProperty("fruitParent")) as RectTransform;
            this.fruitMonoList = this.wnd.GetMultipleProperty("fruitMonoList", typeof(GUIMonoSkin)) as GUIMonoSkin[];
            //这里会清空之前列表，注意
            if (_m_lFruitWndList == null || _m_lFruitWndList.Length == 0)
                _initFruitWndList();
            // Each skin goes into its own slot. _addFruitWnd refuses occupied slots, so a repeated
            // init leaves existing windows in place and fills only the empty slots.
            for (int i = 0; i < fruitMonoList.Length; i++)
            {
                _creatFruitWnd(i, fruitMonoList[i]);
            }
        }
        #endregion 组件相关

        /// <summary>
        /// The plate info and fly parent are stored before the fly-target check. A wrong target
        /// list therefore logs an error and skips the refresh while the new plate is already kept.
        /// The target list must hold exactly one entry per row of the general fruits reference
        /// table.
        /// </summary>
        public void setFruitPlatData(FruitPlateInfo _fruitPlateInfo, RectTransform _flyParent, List<Transform> _transformList, bool _needRefreshFruitWnd)
        {
            if (_fruitPlateInfo == null || _fruitPlateInfo.fruitsPlateRefObj == null)
            {
                return;
            }
            _m_fruitPlateInfo = _fruitPlateInfo;
            _m_tFlyParent = _flyParent;
            _m_lFruitFlyTargetList = _transformList;
            if (_m_lFruitFlyTargetList == null || _m_lFruitFlyTargetList.Count != HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.refList.Count)
            {
                Debug.LogError("水果游戏页面：win_activity_festival_gather_cut_fruit_game中配置飞行位置错误");
                return;
            }
            if (_needRefreshFruitWnd)
            {
                _refreshWnd();
            }
        }

        private void _refreshWnd()
        {
            if (_m_fruitPlateInfo == null)
            {
                return;
            }
            List<int> fruitsList = _m_fruitPlateInfo.fruitsList;
            if (fruitsList == null)
            {
                return;
            }
            // One refresh per fruitsList entry; indices that have no window and no skin are
            // skipped inside _refreshFruitWnd.
            for (int i = 0; i < fruitsList.Count; i++)
            {
                _refreshFruitWnd(i);
            }
        }

        private void _refreshFruitWnd(int _index)
        {
            GGUIWndFruit fruitWnd = _getFruitWndByIndex(_index);
            if (fruitWnd == null)
            {
                // Creates the window on demand when the slot is empty but a skin exists at that
                // index.
                if (_index >= 0 && _index < fruitMonoList.Length)
                {
                    fruitWnd = _creatFruitWnd(_index, fruitMonoList[_index]);
                }
                //创建水果performent异常，不作处理
                if (fruitWnd == null)
                {
                    return;
                }
            }
            GeneralFruitsInfoRefObj fruitRefObj = _m_fruitPlateInfo.getFruitsInfoRefObj(_index);
            // Reparents under this window's rect only when the fruit has a reference object and
            // the fruit is not this window's own transform.
            if (fruitRefObj != null && fruitWnd.go.transform != this.go.transform)
            {
                fruitWnd.setParent(this.rectTransform);
            }
            fruitWnd.showWnd();
            fruitWnd.setData(fruitRefObj, _m_tFlyParent,_m_lFruitFlyTargetList);
            // Assigning the handler replaces the one set by any earlier refresh, so repeated
            // refreshes never stack callbacks.
            fruitWnd.onFruitFlyEnd = (long id) =>
            { 
                if (onFruitFlyEnd != null)
                {
                    onFruitFlyEnd(id);
                }
            };
        }


        #region  切水果相关
        /// <summary>
        /// Clears hits left from a previous throw and stores the knife id and radius that the
        /// collision tests read.
        /// </summary>
        public void launchKnife(long _knifeId, float _knifeCutRange)
        {
            if (_m_lCutFruitIndexList == null)
                _m_lCutFruitIndexList = new List<int>();
            _m_lCutFruitIndexList.Clear();
            _m_lKnifeId = _knifeId;
            _m_lKnifeCutRange = _knifeCutRange;
        }

        /// <summary>
        /// Sends the collected indices with the knife id cast to int, then clears them. A knife id
        /// of zero or less sends nothing.
        /// </summary>
        public void launchKnifeEnd(long _knifeId)
        {
            if (_m_lCutFruitIndexList == null || _knifeId <= 0)
                return;
            ModelUtil.generalFruitComponent.ReqHitFruit((int)_knifeId, _m_lCutFruitIndexList);
            _m_lCutFruitIndexList?.Clear();
        }

        /// <summary>
        /// For each fruit still on the plate, a hit records its index once and sets its fruitsList
        /// entry to 0. This keeps it from being counted again even if the fruit window has not yet
        /// set fruitBeCut.
        /// </summary>
        public void onKnifeFly(Transform _knifeTransform)
        {
            if(_m_fruitPlateInfo == null || _m_fruitPlateInfo.fruitsList == null || _m_lFruitWndList == null || _knifeTransform == null)
                return;
            for (int i = 0; i < _m_fruitPlateInfo.fruitsList.Count; i++)
            {
                if (_m_fruitPlateInfo.fruitsList[i] > 0)
                {
                    //极限低帧率不处理分辨
                    if (Time.unscaledDeltaTime > 1)
                    {
                        // A frame longer than one second aborts the throw. Nulling the hit list
                        // stops collection and makes launchKnifeEnd send nothing, and the
                        // message's button rolls the UI back. This test runs only when at least
                        // one fruit is still present.
                        WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_LOW_FRAME_RATE, $"切水果触发低帧率{Time.unscaledDeltaTime}", true);
                        _m_lCutFruitIndexList = null;
                        onFrameLow?.Invoke();
                        MesMgr.instance.showOneBtnMes(WCGSingleton<TextTranslate>.instance.getLanguage("#1_cut_fruit_low_frame_tip"), WCGSingleton<TextTranslate>.instance.getLanguage("#1_ok"), () =>
                        {
                            NPGUIQueueMgr.instance.OpenRollBack();
                            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                        });
                        return;
                    }
                    GGUIWndFruit fruitWnd = _getFruitWndByIndex(i);
                    //这个水果的performent已经切下
                    if (fruitWnd != null && !fruitWnd.fruitBeCut && _checkCollide(_knifeTransform, fruitWnd))
                    {
                        if (_m_lCutFruitIndexList != null && !_m_lCutFruitIndexList.Contains(i))
                        {
                            _m_lCutFruitIndexList.Add(i);
                            //防止切中后performent没更新切中状态，导致直接跳过performent切中，次数保护；
                            _m_fruitPlateInfo.fruitsList[i] = 0;
                        }
                        // onBeCollider runs on every colliding call for that fruit, even after its
                        // index is already recorded.
                        fruitWnd.onBeCollider();
                    }
                    //记录上一帧果盘坐标，用于后续低帧率下水果碰撞修复
                    if (fruitWnd != null)
                        fruitWnd.preFrameFruitPosition = fruitWnd.go.transform.position;
                }
            }
            // Saved after the loop, so during this call's checks the field still holds the
            // previous call's knife position.
            preFrameKnifePosition = _knifeTransform.position;
        }

        
        #endregion  切水果相关
        
        #region 底层相关
        
        /// <summary>
        /// 果盘是否动画播放完毕
        /// </summary>
        public bool allFruitFlyEnd()
        {
            bool _result = true;
            for (int i = 0; i < _m_lFruitWndList.Length; i++)
            {
                GGUIWndFruit fruitWnd = _m_lFruitWndList[i];
                if (fruitWnd != null && !fruitWnd.fruitFlyEnd)
                {
                    _result = false;
                }
            }
            return _result;
        }

        /// <summary>
        /// Direct test in the game object's local space. For example, a knife range of 20 plus a
        /// fruit range of 30 gives a threshold of 50, so a distance of 40 hits and 55 misses.
        /// </summary>
        private bool _checkCollide(Transform _knifeTransform, GGUIWndFruit _fruitWnd)
        {
            if (_knifeTransform == null || _fruitWnd == null || _fruitWnd.go == null || null == _m_gameObj || null == _m_gameObj.transform)
            {
                return false;
            }
            //低帧数碰撞特殊处理
            if (Time.unscaledDeltaTime >= 0.0333333350718021f)
            {
                // Frames at or above this delta-time threshold use the swept test, so fast knife
                // motion between frames can still register hits.
                return _checkColliderLowFrame(_knifeTransform, _fruitWnd);
            }
            Vector3 _knifePosition = _m_gameObj.transform.InverseTransformPoint(_knifeTransform.position);
            Vector3 _fruitPosition = _m_gameObj.transform.InverseTransformPoint(_fruitWnd.go.transform.position);
            if (Vector3.Distance(_knifePosition, _fruitPosition) <= _m_lKnifeCutRange + _fruitWnd.fruitCutRange)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps the knife's y from its previous position toward its current one, one knife cut
        /// range per step, and moves the previous fruit position along the fruit's motion direction
        /// alongside it. Example: range 10 and knife y moving 0 to 50 give _FruitItem = 10/50 =
        /// 0.2; if the fruit's y moved 25, _itemY = 5, so the loop makes six checks at knife y 0,
        /// 10, …, 50 while the fruit advances 5 units per step. Only the knife's y changes during
        /// the sweep. A knife moving downward skips the loop and goes straight to the direct test.
        /// </summary>
        private bool _checkColliderLowFrame(Transform _knifeTransform, GGUIWndFruit _fruitWnd)
        {
            //上一帧果盘坐标将果盘坐标从本帧转换到上一帧
            //当前帧刀和水果坐标转换到上一帧进行判定,中间判定方程 y = t+item.magnitude和fruit坐标的距离小于判定距离
            //做一些中间帧次插值移动
            Vector3 _preKnifePosition = _m_gameObj.transform.InverseTransformPoint(preFrameKnifePosition);
            Vector3 _preFrameFruitPosition = _m_gameObj.transform.InverseTransformPoint(_fruitWnd.preFrameFruitPosition);

            Vector3 _nowKnifePosition = _m_gameObj.transform.InverseTransformPoint(_knifeTransform.position);
            Vector3 _fruitPosition = _m_gameObj.transform.InverseTransformPoint(_fruitWnd.go.transform.position);

            //计算果盘这一帧要移动的坐标，以此帧差方式进行判定
            Vector3 _item = (_fruitWnd.go.transform.position - _fruitWnd.preFrameFruitPosition).normalized;
            double _knifeItem = _m_lKnifeCutRange;
            //计算在当前帧需要移动多少像素，才能保证在上一帧中由水果帧移方向帧次迭代计算的y值与水果一致，用此值做帧次平移
            double _FruitItem = _m_lKnifeCutRange / Math.Abs(_nowKnifePosition.y - _preKnifePosition.y);

            //y轴坐标每像素水果平移量
            double _itemY = Math.Abs(_fruitPosition.y - _preFrameFruitPosition.y) * _FruitItem;
            while (_preKnifePosition.y <= _nowKnifePosition.y)
            {
                if (Vector3.Distance(_preKnifePosition, _preFrameFruitPosition) <= _m_lKnifeCutRange + _fruitWnd.fruitCutRange)
                {
                    return true;
                }
                //y轴坐标每像素刀移动量
                _preKnifePosition.y += (float)_knifeItem;
                _preFrameFruitPosition += _item * (float)_itemY;
            }
            //计算误差伸缩，若水果或刀有伸缩且未能扫描检测到，做一次原本检测
            if (Vector3.Distance(_nowKnifePosition, _fruitPosition) <= _m_lKnifeCutRange + _fruitWnd.fruitCutRange)
            {
                return true;
            }
            return false;
        }

        #endregion


        #region fruitperformant相关
        /// <summary>
        /// Parents the new window under fruitParent, or under this window when fruitParent is
        /// unset. Returns null when the slot is out of range or already filled.
        /// </summary>
        private GGUIWndFruit _creatFruitWnd(int _index, GUIMonoSkin _mono)
        {
            if (_mono == null)
            {
                return null;
            }
            GGUIWndFruit fruitWnd = new GGUIWndFruit(_mono);
            if (fruitWnd == null)
            {
                return null;
            }
            if (fruitParent == null)
            {
                fruitWnd.setParent(this.rectTransform);
            }
            else if (fruitWnd.rectTransform.parent != fruitParent)
            {
                fruitWnd.setParent(fruitParent);
            }
            if (!_addFruitWnd(_index, fruitWnd, false))
            {
                return null;
            }
            return fruitWnd;
        }

        /// <summary>
        /// With _needReplace false, only an empty slot is filled; with true, the current occupant
        /// is discarded first. A null or empty array is rebuilt from fruitMonoList, and that
        /// rebuild discards any existing windows.
        /// </summary>
        private bool _addFruitWnd(int _index, GGUIWndFruit _wnd, bool _needReplace)
        {
            if (_index < 0 || _wnd == null)
            {
                return false;
            }
            if (_m_lFruitWndList == null || _m_lFruitWndList.Length == 0)
            {
                _initFruitWndList();
            }
            if (_index >= _m_lFruitWndList.Length)
            {
                return false;
            }
            if (_needReplace)
            {
                _removeFruitWnd(_index);
                _m_lFruitWndList[_index] = _wnd;
                return true;
            }
            else
            {
                if (_m_lFruitWndList[_index] == null)
                {
                    _m_lFruitWndList[_index] = _wnd;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Discards the window and clears its slot; returns false for an empty or out-of-range
        /// index.
        /// </summary>
        private bool _removeFruitWnd(int _index)
        {
            if (_index < 0 || _getFruitWndByIndex(_index) == null)
            {
                return false;
            }
            GGUIWndFruit wnd = _m_lFruitWndList[_index];
            if (wnd != null)
            {
                wnd.discard();
            }
            _m_lFruitWndList[_index] = null;
            return true;
        }

        /// <summary>
        /// Finds the window by reference, discards it and clears the first slot that holds it.
        /// </summary>
        private bool _removeFruitWnd(GGUIWndFruit _wnd)
        {
            if (_wnd == null || _m_lFruitWndList == null)
            {
                return false;
            }
            for (int i = 0; i < _m_lFruitWndList.Length; i++)
            {
                GGUIWndFruit item = _m_lFruitWndList[i];
                if (item != null && item == _wnd)
                {
                    item.discard();
                    _m_lFruitWndList[i] = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Bounds-checked lookup that returns null for a negative index, a missing array or an
        /// index past the end.
        /// </summary>
        private GGUIWndFruit _getFruitWndByIndex(int _index)
        {
            if (_index < 0 || _m_lFruitWndList == null || _index >= _m_lFruitWndList.Length)
            {
                return null;
            }
            return _m_lFruitWndList[_index];
        }

        private int _getFruitIndexByWnd(GGUIWndFruit _wnd)
        {
            if (wnd == null || _m_lFruitWndList == null)
            {
                return -1;
            }
            for (int i = 0; i < _m_lFruitWndList.Length; i++)
            {
                if (_m_lFruitWndList[i] == _wnd)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// The array length follows fruitMonoList. If that list is null, the array stays null after
        /// the old windows are discarded.
        /// </summary>
        private void _initFruitWndList()
        {
            _discardFruitWndList();
            if (fruitMonoList != null)
            {
                _m_lFruitWndList = new GGUIWndFruit[fruitMonoList.Length];
            }
        }

        /// <summary>
        /// Discards every window and then drops the array itself.
        /// </summary>
        private void _clearFruitWndList()
        {
            if (_m_lFruitWndList == null || _m_lFruitWndList.Length == 0)
            {
                return;
            }
            for (int i = 0; i < _m_lFruitWndList.Length; i++)
            {
                GGUIWndFruit wnd = _m_lFruitWndList[i];
                if (wnd != null)
                {
                    wnd.discard();
                }
            }
            _m_lFruitWndList = null;
        }

        private void _discardFruitWndList()
        {
            _clearFruitWndList();
            _m_lFruitWndList = null;
        }
        #endregion fruitperformant相关

        #region 表演相关

        /// <summary>
        /// Per-frame task created on show that calls _dealFruitRotation.
        /// </summary>
        private NPMonoTaskFrameCall _m_tRotationFruitTask = null;

        /// <summary>
        /// Collision space set in the constructor.
        /// </summary>
        private GameObject _m_gameObj = null;

        private void _discardFruitRotationTask()
        {
            if (_m_tRotationFruitTask != null)
                _m_tRotationFruitTask.discard();
            _m_tRotationFruitTask = null;
        }
        private void _initFruitRotationTask()
        {
            _discardFruitRotationTask();
            _m_tRotationFruitTask = NPMonoTaskFrameCall.makeFrameTask(_dealFruitRotation);
        }

        /// <summary>
        /// Calls setRotaton only for fruits whose fruitsList entry is above zero, so cut fruits
        /// stop turning.
        /// </summary>
        private void _dealFruitRotation()
        {
            for (int i = 0; i < _m_fruitPlateInfo.fruitsList.Count; i++)
            {
                //已切掉的水果吧不在进行旋转
                if (_m_fruitPlateInfo.fruitsList[i] > 0)
                {
                    GGUIWndFruit fruitWnd = _getFruitWndByIndex(i);
                    if (fruitWnd != null)
                    {
                        fruitWnd.setRotaton();
                    }
                }
            }
        }
        #endregion 表演相关
    }
}

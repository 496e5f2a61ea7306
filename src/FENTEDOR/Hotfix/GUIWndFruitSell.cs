/*
 * Runs the fruit selling window. Each owned fruit with a positive count gets a row window taken
 * from a cache, and the rows report selection changes through onSellNumChg so the window keeps a
 * running total of sell money. A timer task polls every row's slider and passes changed values on
 * to that row. The sell button sends every row that has a selection. Per-fruit updates arriving on
 * message 7003 patch the cached fruit list and the matching row. The row cache lives from show to
 * hide, while the 7003 handler and the button binding last from init until discard.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using FENTEDOR.CustomUI;
using UnityEngine.Serialization;
using System;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitsell : NPGGUIWndCustom
    {
        public GUIMonoSkin prefabSellItem;
        public TextEx txtSellMoney;
        public GameObject btnSell;

        public RectTransform itemParent;
        
        public GameObject noNumShow;
        

        /// <summary>
        /// Pool of row windows. It is created on show with the fruit reference list count as an
        /// argument, and discarded and nulled on hide.
        /// </summary>
        private GUIFruitSellItemWndCache _m_cSellItemCache;
        private List<GUIWndFruitSellItem> _m_wFruitItemWndList;
        
        private List<FruitInfo> _m_lFruitInfoList;//用来缓存玩家已有的水果信息
        //total sell money
        private int _m_iTotalSellMoney;
        
        private int _m_iCutS2CSellMoney;
        
        /// <summary>
        /// Task that calls getSellFruitNum.
        /// </summary>
        private NPMonoTaskTimerAction _m_tTask;

        public GUIWndFruitsell(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = ALPackage.EALUIWndLayer.Bottom) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(System.Object _customParam)
        {
            if (_m_cSellItemCache == null)
            {
                // Because _onHideWndMG nulls the cache, each show that follows a hide builds a new
                // one.
                _m_cSellItemCache = new GUIFruitSellItemWndCache(1,HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.refList.Count);
                _m_cSellItemCache.init(prefabSellItem);
            }
            // setData pulls rows from the cache, so the cache must exist before it runs; the
            // polling task then starts over the rows it built.
            setData();
            _initTask();
            _onGetMoneyGoClick(null);
            ALPackage.ALMsgSys.RegisterMsg(7007, _onMoneyChg);
        }
        
        protected override void _onHideWndMG()
        {
            // Rows return to the pool before the pool is discarded, and the next show rebuilds
            // them from a new cache.
            if (this._m_wFruitItemWndList != null && _m_cSellItemCache != null)
            {
                for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
                {
                    _m_cSellItemCache.pushBackCacheItem( _m_wFruitItemWndList[i] );
                }
                _m_wFruitItemWndList.Clear();
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }
            
            _discardTask();
            ALPackage.ALMsgSys.UnregisterMsg(7007, _onMoneyChg);
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            if (this._m_wFruitItemWndList != null && _m_cSellItemCache != null)
            {
                for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
                {
                    _m_cSellItemCache.pushBackCacheItem( _m_wFruitItemWndList[i] );
                }
                _m_wFruitItemWndList.Clear();
                _m_cSellItemCache.discard();
                _m_cSellItemCache = null;
            }
            
            // Handles a cache that exists while the row list is still null, which the block above
            // skips.
            if (_m_cSellItemCache != null)
            {
                _m_cSellItemCache.discard();
            }
            _m_cSellItemCache = null;
            _discardTask();
            ALPackage.ALUGUICommon.uncombineBtnClick(btnSell,_onSellBtnClick);
            ALPackage.ALMsgSys.UnregisterMsg(7003, this._onOneFruitInfoChg);
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            prefabSellItem = wnd.GetSingleProperty("prefabSellItem") as GUIMonoSkin;
            txtSellMoney = wnd.GetSingleProperty("txtSellMoney") as TextEx;
            btnSell = wnd.GetSingleProperty("btnSell") as GameObject;
            itemParent = wnd.GetSingleProperty("itemParent") as RectTransform;
            noNumShow = wnd.GetSingleProperty("noNumShow") as GameObject;
            _m_iTotalSellMoney = 0;
            MGUtil.combineBtnClick(btnSell, _onSellBtnClick);
            // Removed only in _onDiscard, so fruit updates keep patching the cached list while the
            // window is hidden.
            ALPackage.ALMsgSys.RegisterMsg(7003, this._onOneFruitInfoChg);
        }

        //设置水果列表,主要是这里 
        public void setData()
        {
            if (_m_lFruitInfoList == null)
            {
                _m_lFruitInfoList = new List<FruitInfo>();
            }
            // Cleared and refilled from the fruit component on each call. The total restarts at
            // zero because every row is rebuilt through setData with no selection.
            _m_lFruitInfoList.Clear();
            
            _m_iTotalSellMoney = 0;
            
            ModelUtil.generalFruitComponent.addRangeFruitInfoList(this._m_lFruitInfoList);
            
            _refreshWnd();
        }
        
        private void _refreshWnd()
        {
            if (_m_wFruitItemWndList == null)
            {
                _m_wFruitItemWndList = new List<GUIWndFruitSellItem>();
            }

            var hasNoFruit = true;

            // All rows go back to the pool first, then one row is taken per fruit with a positive
            // count; counts 3, 0 and 2 give two rows and keep noNumShow hidden.
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                _m_cSellItemCache.pushBackCacheItem( _m_wFruitItemWndList[i] );
            }
            _m_wFruitItemWndList.Clear();
            
            for (int i = 0; i < _m_lFruitInfoList.Count; i++)
            {
                if (_m_lFruitInfoList[i].num <= 0)
                {
                    continue;
                }
                //有非0水果
                hasNoFruit = false;
                GUIWndFruitSellItem wnd= _m_cSellItemCache.popItem();
                _m_wFruitItemWndList.Add(wnd);
                
                wnd.rectTransform.SetParent(itemParent);
                wnd.rectTransform.localPosition = Vector3.zero;
                wnd.rectTransform.localScale = Vector3.one;
                wnd.showWnd();
                wnd.setData(_m_lFruitInfoList[i]);
                // The row reports its previous and new selection counts here, which move the
                // running total.
                wnd.onSellNumChg += _onFruitSellNumChg;
            }

            ALPackage.ALUGUICommon.setGameObjEnable(noNumShow, hasNoFruit);
            
            ALPackage.ALUGUICommon.setLabelTxt(txtSellMoney, _m_iTotalSellMoney);
        }
        
        private void _onFruitSellNumChg(int _preNum, int _nowNum)
        {
            // Only the difference is applied: a total of 5 with a row moving from 2 to 4 becomes
            // 7, and a negative result is clamped to 0.
            _m_iTotalSellMoney = _m_iTotalSellMoney + _nowNum - _preNum;
            if (_m_iTotalSellMoney < 0)
            {
                _m_iTotalSellMoney = 0;
            }
            ALPackage.ALUGUICommon.setLabelTxt(txtSellMoney, _m_iTotalSellMoney);
        }
        
        private void _onSellBtnClick(GameObject _go)
        {
            List<global::Hotfix.HotfixCommon.Fruit_Num> list = new List<global::Hotfix.HotfixCommon.Fruit_Num>();
            
            // Rows without fruit data (id -1) or with nothing selected are left out of the
            // request.
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                int fruitId = (int) _m_wFruitItemWndList[i].fruitId;
                int curSelectNum = _m_wFruitItemWndList[i].curSelectNum;
                if (fruitId > 0 && curSelectNum > 0)
                {
                    list.Add(new global::Hotfix.HotfixCommon.Fruit_Num(fruitId, curSelectNum));
                }
            }
            // With nothing selected, a tip is shown and no request is sent.
            if (list == null || list.Count == 0)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_sell_0_tip");
                return;
            }
            
            ModelUtil.generalFruitComponent.ReqSellFruit(list);
            //这边只能默认设置成功了，否则按钮会一直锁着点不了 再次刷新列表需要等到Msg_SellFruitSucceeded
            _m_iCutS2CSellMoney = 0;
            // The rows keep their slider values here. They are reset only when fruit updates
            // arrive through message 7003 and refresh each row.
            _m_iTotalSellMoney = 0;
            ALPackage.ALUGUICommon.setLabelTxt(txtSellMoney, _m_iTotalSellMoney);
        }

        private void _onOneFruitInfoChg(params System.Object[] objs)
        {
            // Needs exactly one argument and a loaded fruit list, so updates that arrive before
            // the first setData are dropped.
            if (objs == null || objs.Length != 1 || _m_lFruitInfoList == null) {
                return;
            }

            if (objs[0] is global::Hotfix.GS2GC.p207_FruitOp.GS2GC_207_050_OnUpdateOneFruit)
            {
                var info = objs[0] as global::Hotfix.GS2GC.p207_FruitOp.GS2GC_207_050_OnUpdateOneFruit;
                if (info == null)
                {
                    return;
                }

                var hasNoFruit = true;
                for (int i = 0; i < _m_lFruitInfoList.Count; i++)
                {
                    // Matches on the reference-data id, patches the count and refreshes that row.
                    // The loop keeps going so that noNumShow is worked out again over all fruits.
                    if (_m_lFruitInfoList[i].fruitsInfo != null && _m_lFruitInfoList[i].fruitsInfo.id == info.getFruit().getFruitId())
                    {
                        _m_lFruitInfoList[i].updateNum(info.getFruit().getNum());
                        _refreshOneItemWnd(_m_lFruitInfoList[i]);
                    }

                    if (_m_lFruitInfoList[i].num > 0)
                    {
                        hasNoFruit = false;
                    }
                }

                ALPackage.ALUGUICommon.setGameObjEnable(noNumShow, hasNoFruit);
            }
           
        }

        private void _refreshOneItemWnd(FruitInfo _info)
        {
            if (_info == null || _info.fruitsInfo == null)
            {
                return;
            }
            // The row's current selection is removed from the total first, because setData sets it
            // back to zero without firing onSellNumChg; a total of 5 with 3 on this row drops to
            // 2.
            for (int i = 0; i < _m_wFruitItemWndList.Count; i++)
            {
                var wnd = _m_wFruitItemWndList[i];
                if (wnd.fruitId == _info.fruitsInfo.id)
                {
                    _onFruitSellNumChg(wnd.curSelectNum, 0);
                    // A count of zero takes the row off the screen list and returns it to the
                    // pool.
                    if (_info.num == 0)
                    {
                        _m_wFruitItemWndList.Remove(wnd);
                        _m_cSellItemCache.pushBackCacheItem( wnd );
                        return;
                    }
                    wnd.setData(_info);
                    return;
                }
            }
            // A fruit that has no row yet but a positive count gets a new row added at the end of
            // the list.
            if (_info.num > 0 && _m_cSellItemCache != null)
            {
                GUIWndFruitSellItem newWnd = _m_cSellItemCache.popItem();
                _m_wFruitItemWndList.Add(newWnd);
                
                newWnd.rectTransform.SetParent(itemParent);
                newWnd.rectTransform.localPosition = Vector3.zero;
                newWnd.rectTransform.localScale = Vector3.one;
                newWnd.showWnd();
                newWnd.setData(_info);
                newWnd.onSellNumChg += _onFruitSellNumChg;
            }
        }
        
        private void _onMoneyChg(params System.Object[] objs)
        {
            if (objs == null || objs.Length == 0)
            {
                return;
            }

            if (objs[0] is int)
            {
                var iVal = (int)objs[0];
            }
        }
        
        private void _onGetMoneyGoClick(GameObject _go)
        {

        }
        
        private void _discardTask()
        {
            if (_m_tTask != null)
            {
                _m_tTask.discard();
            }
            _m_tTask = null;
        }

        private void _initTask()
        {
            _discardTask();
            _m_tTask = NPMonoTaskTimerAction.makeFrameTask(getSellFruitNum, 0.1f);
        }
        
        private void getSellFruitNum()
        {
            // Passes each slider's value to its row when it differs from the row's selection. This
            // is how slider drags, and the row's add and reduce buttons that only move the slider,
            // reach the total. The float is truncated, so 2.9 reads as 2.
            for (int i = 0; i < this._m_wFruitItemWndList.Count; i++)
            {
                var wnd = this._m_wFruitItemWndList[i];
                
                int value = (int)wnd.slider.value;
                if (value != wnd.curSelectNum)
                {
                    wnd._onSliderValueChg(value);
                }
            }
        }
    }
}

/*
 * A fruit platter making panel: a quantity slider, plus one row per fruit that shows how many of
 * that fruit a platter needs. _onWndInitDone reads the widgets from the skin, builds a row pool,
 * fills a row for each fruit the general fruit component lists, and hooks the make, minus and plus
 * buttons. setInfo marks which rows the chosen platter needs, sets the slider range and starts a
 * per-frame task. That task notices slider changes, scales the needed rows' counts and fires
 * onValueChg. The make button sends the platter id and count to reqEnterRoom.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using FENTEDOR;
using FENTEDOR.Task;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitPlatterMakeBar : NPGGUISubWndCustom
    {
        public GameObject makeButton;
        public GameObject rightBtn;
        public GameObject leftBtn;
        public TextEx textNum;
        public Slider slider;
        public TextEx makeDesc;
        public RectTransform itemParent;
        public GUIMonoSkin monoMakeItem;
        /// <summary>
        /// A color string read from the skin. It goes through ViewUtil.GetColor for the red "1"
        /// shown when the slider sits at zero.
        /// </summary>
        public string colorRed;

        /// <summary>
        /// The row pool. It is created in _onWndInitDone with bounds 6 and 100, takes monoMakeItem
        /// as its template, and is discarded with the bar.
        /// </summary>
        private GUIWndFruitPlatterMakeItemCache _m_cacheFruitMakeItem = null;

        /// <summary>
        /// Every row currently placed under itemParent, one per fruit whose FruitInfo has
        /// fruitsInfo.
        /// </summary>
        private List<GUIWndFruitPlatterMakeItem> _m_fruitMakeItemList = new List<GUIWndFruitPlatterMakeItem>();
        /// <summary>
        /// The subset of rows the current platter needs (need count above zero). Only these are
        /// rescaled when the slider moves.
        /// </summary>
        private List<GUIWndFruitPlatterMakeItem> _m_fruitMakeItemNeedList = new List<GUIWndFruitPlatterMakeItem>();

        /// <summary>
        /// The task that calls _onTimerUpdate. It lives from setInfo until the bar is hidden, reset
        /// or discarded.
        /// </summary>
        private NPMonoTaskFrameCall _m_refreshSliderNumTask = null;

        private List<CommonItemData> _m_showList = null;
        private FruitPlateExchangeInfo _m_FruitPlateExchangeInfo;
        /// <summary>
        /// The last slider value _onTimerUpdate acted on; setInfo sets it to 1. With maxNum 5 the
        /// slider also starts at 1, so the first frame fires nothing. With maxNum 0 the slider is
        /// 0, so the frame sees a change from 1 to 0, calls refreshNum(0), which leaves counts
        /// unscaled, and fires onValueChg(0).
        /// </summary>
        private int _m_value = 0;
        /// <summary>
        /// Called with the new slider value each time _onTimerUpdate sees it change. It is cleared
        /// on init and on discard.
        /// </summary>
        private Action<int> _m_onValueChg;
        public Action<int> onValueChg
        {
            get { return _m_onValueChg; }
            set { _m_onValueChg = value; }
        }

        public GUIWndFruitPlatterMakeBar(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
            // Hiding stops the frame task; only setInfo starts it again.
            _discardUpdateTask();
        }

        protected override void _onReset()
        {
            _discardUpdateTask();
        }

        protected override void _onDiscard()
        {
            _discardUpdateTask();

            // Rows go back to the pool before the pool itself is discarded.
            if (_m_fruitMakeItemList != null && _m_cacheFruitMakeItem != null)
            {
                int count = _m_fruitMakeItemList.Count;
                for (int i = 0; i < count; i++)
                {
                    _m_cacheFruitMakeItem.pushBackCacheItem(_m_fruitMakeItemList[i]);
                }

                _m_fruitMakeItemList.Clear();
            }

            if (_m_cacheFruitMakeItem != null)
            {
                _m_cacheFruitMakeItem.discard();
            }

            _m_cacheFruitMakeItem = null;

            _m_onValueChg = null;

            ALUGUICommon.uncombineBtnClick(makeButton, _onClickMakePlatter);
            ALUGUICommon.uncombineBtnClick(leftBtn, _onDecBtnClick);
            ALUGUICommon.uncombineBtnClick(rightBtn, _onPlusBtnClick);
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            // Each widget is looked up by name in the skin. A missing or mistyped entry leaves the
            // field null, which is why the slider users check for null.
            makeButton = wnd.GetSingleProperty("makeButton") as GameObject;
            rightBtn = wnd.GetSingleProperty("rightBtn") as GameObject;
            leftBtn = wnd.GetSingleProperty("leftBtn") as GameObject;
            textNum = wnd.GetSingleProperty("textNum") as TextEx;
            slider = wnd.GetSingleProperty("slider") as Slider;
            makeDesc = wnd.GetSingleProperty("makeDesc") as TextEx;
            itemParent = wnd.GetSingleProperty("itemParent") as RectTransform;
            monoMakeItem = wnd.GetSingleProperty("monoMakeItem") as GUIMonoSkin;
            colorRed = wnd.GetSingleStringProperty("colorRed");

            _m_cacheFruitMakeItem = new GUIWndFruitPlatterMakeItemCache(6, 100);

            // The pool must have its template before initMakeItem pops rows from it.
            _m_cacheFruitMakeItem.init(monoMakeItem);
            initMakeItem();

            _m_onValueChg = null;

            MGUtil.combineBtnClick(makeButton, _onClickMakePlatter, false);
            MGUtil.combineBtnClick(leftBtn, _onDecBtnClick, false);
            MGUtil.combineBtnClick(rightBtn, _onPlusBtnClick, false);
        }

        public void setInfo(FruitPlateExchangeInfo _fruitPlateExchangeInfo)
        {
            // Without platter config nothing changes: the previous info, rows and frame task stay
            // as they were.
            if (_fruitPlateExchangeInfo == null || _fruitPlateExchangeInfo.freshFruitPlatter == null)
            {
                return;
            }

            ALUGUICommon.setLabelTxt(makeDesc, WCGSingleton<TextTranslate>.instance.getLanguage(_fruitPlateExchangeInfo.freshFruitPlatter.make_desc, _fruitPlateExchangeInfo.freshFruitPlatter.make_desc_args.ToArray()));

            _m_FruitPlateExchangeInfo = _fruitPlateExchangeInfo;

            if (_m_fruitMakeItemList != null)
            {
                if (_m_fruitMakeItemNeedList == null) _m_fruitMakeItemNeedList = new List<GUIWndFruitPlatterMakeItem>();
                _m_fruitMakeItemNeedList.Clear();

                int length = _m_fruitMakeItemList.Count;
                for (int i = 0; i < length; i++)
                {
                    GUIWndFruitPlatterMakeItem wnd = _m_fruitMakeItemList[i];
                    // Each row asks the platter how many of its item (by type and subId) one
                    // platter takes. Above zero, the row joins the need list and shows the count;
                    // otherwise its need marker is hidden and its number cleared.
                    if (wnd != null && wnd.commonItemData != null)
                    {
                        long count = _fruitPlateExchangeInfo.getMakeNeed(wnd.commonItemData.getItemType(), wnd.commonItemData.subId);

                        if (count > 0)
                        {
                            _m_fruitMakeItemNeedList.Add(wnd);

                            wnd.refreshNeed(count, true);
                        }
                        else
                        {
                            wnd.refreshNeed(count, false);
                        }
                    }
                }
            }

            // The slider is set up by maxNum. A maxNum of 5 gives value 1 on range 1 to 5. A
            // maxNum of 1 gives value 1 on range 0 to 1. A maxNum of 0 or less gives value 0, with
            // minimum 0 and maxNum as the maximum.
            _m_value = 1;
            int maxNum = _fruitPlateExchangeInfo.getMakeMaxNum();
            if (maxNum > 1)
            {
                setSliderData(1, 1, maxNum);
            }
            else if (maxNum > 0)
            {
                setSliderData(1, 0, maxNum);
            }
            else
            {
                setSliderData(0, 0, maxNum);
            }

            // _initUpdateTask drops any older task first, so repeated setInfo calls keep a single
            // frame task.
            _initUpdateTask();
        }

        /// <summary>
        /// Recomputes the slider range by the same rules as setInfo and resets the value to 1 or 0.
        /// The need list is left alone, and the frame task picks up the new value.
        /// </summary>
        public void refreshMaxNum()
        {
            if (_m_FruitPlateExchangeInfo != null)
            {
                int maxNum = _m_FruitPlateExchangeInfo.getMakeMaxNum();
                if (maxNum > 1)
                {
                    setSliderData(1, 1, maxNum);
                }
                else if (maxNum > 0)
                {
                    setSliderData(1, 0, maxNum);
                }
                else
                {
                    setSliderData(0, 0, maxNum);
                }
            }
        }

        private void _onClickMakePlatter(GameObject _go)
        {
            if (slider == null || _m_FruitPlateExchangeInfo == null || _m_FruitPlateExchangeInfo.freshFruitPlatter == null)
            {
                return;
            }

            // Once the exchange count reaches the platter's daily_make_limit, a tip is shown and
            // no request is sent, whatever the slider says.
            if(_m_FruitPlateExchangeInfo.exchangeCount >= _m_FruitPlateExchangeInfo.freshFruitPlatter.daily_make_limit)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_generalFruit_makeLimit_none");
                return;
            }

            // The slider count is truncated to int and sent with the platter id. A zero value with
            // a positive maximum sends nothing; the running frame task lifts that value to 1.
            if (slider.value > 0)
            {
                ModelUtil.generalFruitComponent.reqEnterRoom((int)_m_FruitPlateExchangeInfo.id, (int)slider.value);
            }
            else if (slider.maxValue <= 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_fruit_num_not_enough");
            }
        }

        /// <summary>
        /// Sets the range first, then the value with whole numbers on, so Unity's Slider clamps the
        /// initial value into the range. The label reads value/max, e.g. "1/5".
        /// </summary>
        public void setSliderData(int _initValue, int _minValue, int _maxValue)
        {
            if (slider == null)
            {
                return;
            }

            slider.maxValue = _maxValue;
            slider.minValue = _minValue;
            slider.wholeNumbers = true;
            slider.value = _initValue;
            ALUGUICommon.setLabelTxt(textNum, slider.value + "/" + slider.maxValue);
        }

        private void _onPlusBtnClick(GameObject go)
        {
            if (slider != null)
            {
                // Unity's Slider clamps the value, so pressing at either end does nothing. The
                // label and rows update later through _onTimerUpdate, not here.
                slider.value++;
            }
        }

        private void _onDecBtnClick(GameObject go)
        {
            if (slider != null)
            {
                slider.value--;
            }
        }

        private void _initUpdateTask()
        {
            _discardUpdateTask();

            if (wnd != null)
            {
                _m_refreshSliderNumTask = NPMonoTaskFrameCall.makeFrameTask(_onTimerUpdate);
            }
        }

        private void _discardUpdateTask()
        {
            if (_m_refreshSliderNumTask != null)
            {
                _m_refreshSliderNumTask.discard();
            }
            _m_refreshSliderNumTask = null;
        }

        /// <summary>
        /// The frame task's callback. It polls the slider and acts only when its whole-number value
        /// differs from _m_value.
        /// </summary>
        private void _onTimerUpdate()
        {
            if (slider == null)
            {
                return;
            }

            int value = (int)slider.value;
            // Zero is not kept while something can be made: the value is pushed back to 1 and
            // compared against _m_value on the next call.
            if (slider.maxValue > 0 && value <= 0)
            {
                slider.value = 1;
                return;
            }

            if (_m_value != value)
            {
                _m_value = value;

                if (_m_fruitMakeItemNeedList != null)
                {
                    for (int i = 0; i < _m_fruitMakeItemNeedList.Count; i++)
                    {
                        GUIWndFruitPlatterMakeItem wnd = _m_fruitMakeItemNeedList[i];
                        if (wnd != null)
                        {
                            // Needed rows scale their per-platter count by the slider value, e.g.
                            // a need of 3 at value 4 shows 12.
                            wnd.refreshNum((int)slider.value);
                        }
                    }
                }

                if (_m_onValueChg != null)
                {
                    _m_onValueChg(_m_value);
                }
            }

            if (_m_value > 0)
            {
                ALUGUICommon.setLabelTxt(textNum, slider.value + "/" + slider.maxValue);
            }
            else
            {
                // At zero the label shows a red "1" over the maximum, e.g. "1/0" when no platter
                // can be made.
                ALUGUICommon.setLabelTxt(textNum, NPGCommon.addColorForRichText("1", ViewUtil.GetColor(colorRed)) + "/" + slider.maxValue);
            }
        }

        /// <summary>
        /// Rebuilds all rows. Current rows return to the pool first, then one row is popped per
        /// usable FruitInfo, parented under itemParent and given that fruit's data.
        /// </summary>
        private void initMakeItem()
        {
            if (_m_cacheFruitMakeItem == null || _m_fruitMakeItemList == null)
            {
                return;
            }

            int length = _m_fruitMakeItemList.Count;
            for (int i = 0; i < length; i++)
            {
                _m_cacheFruitMakeItem.pushBackCacheItem(_m_fruitMakeItemList[i]);
            }
            _m_fruitMakeItemList.Clear();

            List<FruitInfo> list = new List<FruitInfo>();
            ModelUtil.generalFruitComponent.addRangeFruitInfoList(list);

            length = list.Count;
            for (int i = 0; i < length; i++)
            {
                FruitInfo info = list[i];
                if (info == null || info.fruitsInfo == null)
                {
                    continue;
                }

                GUIWndFruitPlatterMakeItem wnd = _m_cacheFruitMakeItem.popItem();
                if (wnd == null || wnd.rectTransform == null)
                {
                    continue;
                }

                _m_fruitMakeItemList.Add(wnd);

                wnd.rectTransform.SetParent(itemParent);
                wnd.rectTransform.localPosition = Vector3.zero;
                wnd.rectTransform.localScale = Vector3.one;

                wnd.showWnd();

                // The row's CommonItemData starts with the fruit's common_item and owned num, and
                // the bar's setInfo later overwrites that count with the platter need. The fruit
                // id is kept for the stock check in refreshNum.
                wnd.setInfo(new CommonItemData(info.fruitsInfo.common_item, info.num), info.fruitsInfo.id);
            }
        }
    }

    /// <summary>
    /// One fruit row in the make bar, wrapping a GGUIWndCommonItem. refreshNeed rewrites its
    /// CommonItemData count, so after the bar's setInfo that count holds the per-platter need
    /// rather than the stock amount.
    /// </summary>
    public class GUIWndFruitPlatterMakeItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem commonItem;
        public GameObject needShow;
        public GameObject unNeedShow;
        public GameObject goItem;

        public string colorRed;
        private GGUIWndCommonItem _m_commonItem = null;
        private CommonItemData _m_commonItemData = null;
        public CommonItemData commonItemData { get { return _m_commonItemData; } }

        /// <summary>
        /// The fruit id refreshNum uses to look up current stock through generalFruitComponent.
        /// </summary>
        private long _m_fruitId = 0;

        public GUIWndFruitPlatterMakeItem(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        {
            if (_m_commonItem != null)
            {
                _m_commonItem.hideWnd();
            }
        }

        protected override void _onReset()
        {
            if (_m_commonItem != null)
            {
                _m_commonItem.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_commonItem != null)
            {
                _m_commonItem.discard();
            }
            _m_commonItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            commonItem = wnd.GetSingleProperty("commonItem") as GGUIMonoCommonItem;
            needShow = wnd.GetSingleProperty("needShow") as GameObject;
            unNeedShow = wnd.GetSingleProperty("unNeedShow") as GameObject;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            colorRed = wnd.GetSingleStringProperty("colorRed");

            // The inner item view is created here and discarded with the row; hide and reset are
            // forwarded to it.
            _m_commonItem = new GGUIWndCommonItem(commonItem);
        }

        public void setInfo(CommonItemData _commonItemData, long _fruitId)
        {
            _m_fruitId = _fruitId;
            _m_commonItemData = _commonItemData;
            if (_m_commonItem != null)
            {
                _m_commonItem.setItemInfo(_commonItemData, null);
                _m_commonItem.showWnd();
            }
        }

        /// <summary>
        /// Colors the scaled need by stock. A need of 3 with coefficient 4 shows 12: in the fixed
        /// color string if getFruitNumNowById returns 12 or more, and in colorRed otherwise. A
        /// coefficient of 0 or less leaves the need at 3.
        /// </summary>
        public void refreshNum(int _coefficient)
        {
            if (_m_commonItem != null && _m_commonItemData != null)
            {
                long count = _m_commonItemData.getCount();
                if (_coefficient > 0)
                {
                    count *= _coefficient;
                }
                if (ModelUtil.generalFruitComponent.getFruitNumNowById(_m_fruitId) >= count)
                {
                    _m_commonItem.setNumShow(NPGCommon.addColorForRichText(count.ToLargeString(), ViewUtil.GetColor("97:209:45:255")));
                }
                else
                {
                    _m_commonItem.setNumShow(NPGCommon.addColorForRichText(count.ToLargeString(), ViewUtil.GetColor(colorRed)));
                }
            }
        }

        /// <summary>
        /// Stores the need as the row's count and switches between the needShow and unNeedShow
        /// markers. A needed row's number is shown uncolored until refreshNum recolors it; an
        /// unneeded row's number is blank.
        /// </summary>
        public void refreshNeed(long _normalCount, bool _need)
        {
            if (_m_commonItemData != null)
            {
                _m_commonItemData.setCount(_normalCount);
            }

            if (_need)
            {
                ALUGUICommon.setGameObjEnable(needShow);
                ALUGUICommon.setGameObjDisable(unNeedShow);
                if (_m_commonItem != null)
                {
                    _m_commonItem.setNumShow(_normalCount.ToLargeString());
                    _m_commonItem.showWnd();
                }
            }
            else
            {
                ALUGUICommon.setGameObjEnable(unNeedShow);
                ALUGUICommon.setGameObjDisable(needShow);
                if (_m_commonItem != null)
                {
                    _m_commonItem.setNumShow(string.Empty);
                    _m_commonItem.showWnd();
                }
            }
        }
    }
}

/*
 * Shows what the player gained on entering the food activity room: new tickets and, optionally,
 * randomly granted foods. The caller passes a list whose first element is the server's enter-room
 * reply and whose second is an Action, which runs when the window hides, not on show. Init builds
 * two item containers from named skins. Show fills them from the reply and resizes the background,
 * and discard frees both containers.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using Hotfix;
    using global::Hotfix.GS2GC.p205_FoodOp;
    using FENTEDOR.CustomUI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GUIWndGeneralActivityFoodGainTicket : NPGGUIWndCustom
    {
        public GUIMonoSkin monoItemContainerFood;
        public TextEx txtRandomFoodDesc;
        public GUIMonoSkin monoItemContainerTick;
        public RectTransform goBg;
        public GameObject[] notRandomFoodHide;
        public GameObject[] txtNewTicketHide;
        /// <summary>
        /// Background heights read from window properties. bgHeightTwo is used when both tickets
        /// and foods were gained, bgHeightOne otherwise.
        /// </summary>
        public float bgHeightOne;
        public float bgHeightTwo;
        private GUIWndCommonItemContainer _m_wRewardContainer;
        private GUIWndCommonItemContainer _m_wTickContainer;
        private Action _m_hideAction;

        public GUIWndGeneralActivityFoodGainTicket(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NORMAL_LAYER) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onDiscard()
        {
            if (this._m_wRewardContainer != null)
            {
                this._m_wRewardContainer.discard();
            }
            this._m_wRewardContainer = null;
            if (this._m_wTickContainer != null)
            {
                this._m_wTickContainer.discard();
            }
            this._m_wTickContainer = null;
        }

        /// <summary>
        /// Runs the callback stored at show on each hide, whatever closed the window.
        /// </summary>
        protected override void _onHideWndMG()
        {
            if (this._m_hideAction != null)
            {
                this._m_hideAction();
            }
        }

        protected override void _onReset()
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam != null)
            {
                List<object> list = _customParam as List<object>;
                // At least two elements are needed and extra ones are ignored. The callback is
                // stored before the reply is checked, so it still runs on hide when element 0 is
                // not a reply. Element 1 must be an Action or null for the cast to succeed.
                if ((list != null) && (list.Count >= 2))
                {
                    GS2GC_205_003_RetEnterRoom room = list[0] as GS2GC_205_003_RetEnterRoom;
                    this._m_hideAction = (Action) list[1];
                    if (room == null)
                    {
                        return;
                    }
                    // The ticket-related widgets are shown only when at least one new ticket was
                    // gained.
                    ALUGUICommon.setGameObjEnable(this.txtNewTicketHide, room.getNewGainTicket() > 0);
                    List<int> newGainFoodList = room.getNewGainFoodList();
                    // With no foods, the food section is hidden and only the ticket container is
                    // filled, carrying the ticket count, which may be zero.
                    if ((newGainFoodList == null) || (newGainFoodList.Count == 0))
                    {
                        ALUGUICommon.setGameObjEnable(this.notRandomFoodHide, false);
                        if (this._m_wTickContainer != null)
                        {
                            this._m_wTickContainer.setShowData(new List<CommonItemData> { new CommonItemData(CommonEnum.EItemType.Material, HotfixConst.FOOD_ACTIVITY_TICKET_ID, room.getNewGainTicket()) });
                        }
                    }
                    else
                    {
                        ALUGUICommon.setGameObjEnable(this.notRandomFoodHide, true);
                        List<CommonItemData> _allShowItemList = new List<CommonItemData>();
                        // Each food id resolves through the food ref table to its item, shown with
                        // count 1, and ids without a ref are skipped. For example, three ids with
                        // one unknown show two items, while the description below still counts all
                        // three.
                        foreach (int num in newGainFoodList)
                        {
                            GeneralFoodInfoRefObj reff = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(num);
                            if (reff != null)
                            {
                                CommonItemData data = new CommonItemData(reff.common_item, 1L);
                                _allShowItemList.Add(data);
                            }
                        }
                        if (this._m_wRewardContainer != null)
                        {
                            this._m_wRewardContainer.setShowData(_allShowItemList);
                        }
                        if (this._m_wTickContainer != null)
                        {
                            this._m_wTickContainer.setShowData(new List<CommonItemData> { new CommonItemData(CommonEnum.EItemType.Material, HotfixConst.FOOD_ACTIVITY_TICKET_ID, room.getNewGainTicket()) });
                        }
                        ALUGUICommon.setLabelTxt(this.txtRandomFoodDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_festival_gather_gain_ticket_num", new object[] { newGainFoodList.Count }));
                    }
                    if (null != this.goBg)
                    {
                        // For example, 2 tickets and 1 food use bgHeightTwo, while 0 tickets with
                        // 3 foods, or 2 tickets with no foods, use bgHeightOne.
                        if ((room.getNewGainTicket() > 0) && ((room.getNewGainFoodList() != null) && (room.getNewGainFoodList().Count > 0)))
                        {
                            this.goBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.bgHeightTwo);
                        }
                        else
                        {
                            this.goBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.bgHeightOne);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The containers are created only when their skins exist, which is why each later use
        /// checks them for null.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.monoItemContainerFood = base.wnd.GetSingleProperty("monoItemContainerFood") as GUIMonoSkin;
            this.txtRandomFoodDesc = base.wnd.GetSingleProperty("txtRandomFoodDesc") as TextEx;
            this.monoItemContainerTick = base.wnd.GetSingleProperty("monoItemContainerTick") as GUIMonoSkin;
            this.goBg = base.wnd.GetSingleProperty("goBg") as RectTransform;
            this.notRandomFoodHide = base.wnd.GetMultipleProperty("notRandomFoodHide", typeof(GameObject)) as GameObject[];
            this.txtNewTicketHide = base.wnd.GetMultipleProperty("txtNewTicketHide", typeof(GameObject)) as GameObject[];
            this.bgHeightOne = base.wnd.GetSingleFloatProperty("bgHeightOne");
            this.bgHeightTwo = base.wnd.GetSingleFloatProperty("bgHeightTwo");
            if (this.monoItemContainerFood != null)
            {
                this._m_wRewardContainer = new GUIWndCommonItemContainer(this.monoItemContainerFood);
            }
            if (this.monoItemContainerTick != null)
            {
                this._m_wTickContainer = new GUIWndCommonItemContainer(this.monoItemContainerTick);
            }
        }
    }
}

/*
 * Holds one class per player effect, each with a static dealEffect that takes the effect's info
 * string and opens a window or sends a message. Most check the related activity first and show the
 * #1_activity_is_over tip instead when it is over. The archery effects first load their asset
 * bundle through MGGame.updateRes and do all further work in its success callback, with a
 * load-failure tip on the other path.
 */
using CommonEnum;
using ALPackage;
using UnityEngine; 

namespace FENTEDOR.Hotfix
{
	///__________________________________________________________________________________________________________
	///挖矿
	public class HotfixPlayerEffect_MountainGame
	{
		public static void dealEffect(string _info)
		{
			// Returns silently, with no tip, when the mountain component is missing or not yet
			// initialised; only after that is the activity checked.
			if (null == ModelUtil.mountainComponent || false == ModelUtil.mountainComponent.isInited)
				return ;
			var actInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.MOUNTAIN_ACTIVITY_ID);
			// Stricter than the status checks further down: missing activity info or any status
			// other than IN_ACT blocks the window.
			if(actInfo==null||actInfo.ActivityStatus!=EActivityStatus.IN_ACT){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
			NPGUIQueueMgr.instance.AddNode( new NPGGUICustomWndQueueNode("gui/act/mountain.unity3d", "win_mountain_select", EALUIWndLayer.WND,null,0,null,true,false,true,true));
		}
	}


	///__________________________________________________________________________________________________________
	///打开挖矿商城
	public class HotfixPlayerEffect_MountainShop
	{
		public static void dealEffect(string _info)
		{
			if (null == ModelUtil.mountainComponent || false == ModelUtil.mountainComponent.isInited)
				return ;
	        // 活动结束提示
	        var actInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.MOUNTAIN_ACTIVITY_ID);
			if(actInfo==null||actInfo.ActivityStatus!=EActivityStatus.IN_ACT){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
			// Unlike the select window, the shop opens on the POPWND layer.
			NPGUIQueueMgr.instance.AddNode( new NPGGUICustomWndQueueNode("gui/act/mountain.unity3d", "win_mountain_buy",  EALUIWndLayer.POPWND,null,0,null,true,false,false,true));
		}

	}

	///__________________________________________________________________________________________________________
	//庙会弩箭手
	public class HotfixPlayerEffect_OPEN_ARCHERY_GAME
	{
	    /// <summary>
	    /// Nothing in the first lambda runs until the archery bundle has loaded; if loading fails,
	    /// only the loading-fail tip is shown.
	    /// </summary>
	    public static void dealEffect(string _info)
	    {
	        //打开弩箭手游戏界面
	        global::WCGSingleton<MGGame>.instance.updateRes(GameResCore.instance, "add_pack/gui/act/archery.unity3d",
	               () =>
	               { var actInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
	                   // The status is read when the load callback runs, not when the effect
	                   // starts, and a missing ActivityMainRef also counts as over.
	                   if (actInfo == null || actInfo.ActivityStatus != EActivityStatus.IN_ACT || actInfo.ActivityMainRef == null)
	                   {
	                       _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
	                       return;
	                   }  

	                   // Stage progress must already be initialised; without it the effect logs an
	                   // error and opens nothing.
	                   if (ModelUtil.archeryComponent.curStageRefObj == null)
	                   {
	                       global::Debug.LogError("当前关卡进度数据错误，确认下数据是否有正常初始化！");
	                       return;
	                   }
	                   // The normal stage instance id of the current stage keys the lookup in the
	                   // hotfix archery stage instance table.
	                   long stageInstanceId = ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id;
	                   var stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(stageInstanceId);
	                   if(stageInstanceRef==null)
	                   {
	                       global::Debug.LogError("找不到ArcheryStageInstanceRefObj,  id:   " + stageInstanceId);
	                       return;
	                   }    
	                   
	                   // The stage instance ref is set on GTDAddsceneArchery inside the cloud
	                   // bridge callback, just before the game window node is queued with the id
	                   // and the ref's scene_id.
	                   GUIAddSceneCloudBridge.instance.showCloudBridge(() => 
	                   {
	                        GTDAddsceneArchery.instance.setArcheryStageInstanceRef(stageInstanceRef);
	                        NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_game",
	                             ALPackage.EALUIWndLayer.WND,stageInstanceId,stageInstanceRef.scene_id));
	                   });
	              }, () =>
	              { _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_hotfix_loadingFail_tip"); });
	    }

	}
	public class HotfixPlayerEffect_OPEN_ARCHERY_MAIN
	{

	    public static void dealEffect(string _info)
	    {
	        //打开弩箭手游戏界面
	        global::WCGSingleton<MGGame>.instance.updateRes(GameResCore.instance, "add_pack/gui/act/archery.unity3d",
	               () =>
	               { 
	                   // Loads the same archery bundle as the game effect, but queues the entrance
	                   // window with no activity check.
	                   NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_entrance",
	                                ALPackage.EALUIWndLayer.WND, null, 1900002));
	              }, () =>
	              { _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_hotfix_loadingFail_tip"); });
	    }
	   
	}

	///__________________________________________________________________________________________________________
	///打开钻石充值界面
	public class HotfixPlayerEffect_OPEN_CASH_PAGE
	{

		public static void dealEffect(string _info)
		{
			// The cash store node is queued first, and the tab switch message is sent afterwards.
			NPGUIQueueMgr.instance.AddNode( new GQueueMainNodeCashStore(0));   //打开充值界面

			long defaultShowpanel = 0;
			// TryParse leaves 0 when _info is empty or not a number, so no message is sent. For
			// example, "3" sends message 100001 with 3 as its only argument.
			long.TryParse(_info, out defaultShowpanel);
			if (defaultShowpanel != 0)    //默认打开充值界面的时候切换分组
				ALPackage.ALMsgSys.SendMsg (100001, new object[]{ defaultShowpanel }); 
		}
	}

	///__________________________________________________________________________________________________________
	///打开挖矿商店
	public class HotfixPlayerEffect_OPEN_JEWEL_STORE
	{
		/// <summary>
		/// Only END blocks the window here; any other status returned by getActivityStatus lets it
		/// open.
		/// </summary>
		public static void dealEffect(string _info)
		{
			// 活动结束提示
			if(NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.INTIMACY_ACTIVITY_ID) == EActivityStatus.END){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
			NPGUIQueueMgr.instance.AddNode( new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_jewel",  EALUIWndLayer.WND,null,0));
		}

	}

	///__________________________________________________________________________________________________________
	///spring刷新
	public class HotfixPlayerEffect_OPEN_RAMADAN_PAGE_REFRESH
	{
		/// <summary>
		/// Same END-only check, after which _info is passed unparsed as the single message
		/// argument.
		/// </summary>
		public static void dealEffect(string _info)
		{
			// 活动结束提示
			if(NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.LIMIT_GIFT_ONLINE_REWARD) == EActivityStatus.END){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
	        ALPackage.ALMsgSys.SendMsg(HotfixMsgType.GENERAL_RAMADAN_REFRESH_TAB,new object[]{_info});
		}
	}

	///__________________________________________________________________________________________________________
	///打开驯马比赛
	public class HotfixPlayerEffect_OPEN_TAME_HORSE_GAME
	{
		/// <summary>
		/// The race and the shop below check the same activity id, so both are blocked once it
		/// ends.
		/// </summary>
		public static void dealEffect(string _info)
		{
			// 活动结束提示
			if(NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.TAME_HORSE_ACTIVITY_ID) == EActivityStatus.END){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
			NPGUIQueueMgr.instance.AddNode( new NPGGUIMainSceneMainCustomWndQueueNode("gui/act/tame.unity3d", "win_tame_horse",  EALUIWndLayer.WND, null, 1200001));
		}
	}

	///__________________________________________________________________________________________________________
	///打开驯马商店
	public class HotfixPlayerEffect_OPEN_TAME_HORSE_SHOP
	{
		public static void dealEffect(string _info)
		{
			// 活动结束提示
			if(NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.TAME_HORSE_ACTIVITY_ID) == EActivityStatus.END){
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
				return;
			}
			NPGUIQueueMgr.instance.AddNode( new NPGGUICustomWndQueueNode("gui/act/tame.unity3d", "win_tame_buy",  EALUIWndLayer.WND,null,0));
		}
	}
	///__________________________________________________________________________________________________________
	///打开帮助
	public class HotfixPlayerEffect_PUZZLE_HELP
	{

		public static void dealEffect(string _info)
		{
			// Opens with no activity check, on the POPWND layer, with a null object argument.
			NPGUIQueueMgr.instance.AddNode( new NPGGUIMainSceneMainCustomWndQueueNodeEx("gui/act/puzzle.unity3d", "win_puzzle_help_friend_request",  ALPackage.EALUIWndLayer.POPWND, (object)null));
		}


	}
}

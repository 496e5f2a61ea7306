/*
 * Routes hotfix chat messages by type. getChatContent builds the content object, and the left and
 * right tables give the bundle and prefab for each bubble side. loadMono, loadItem and pushBack
 * pass those paths and items to HotfixChatItemDetailCacheMgr, and discard is forwarded to it. Only
 * MSG_CHAT_TEST is handled.
 */
using System; 
using System.Collections.Generic; 
using FENTEDOR.CustomUI;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class HotfixChat
	{
		
		//热更新聊天窗口
		public static Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> chatViewDictLeft = new Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> ()
		{
			//出现热更消息气泡皮肤资源在这里
			{ CommonEnum.EMsgType. MSG_CHAT_TEST ,new CommonAssetPathInfo( "gui/chat_gui.unity3d", "prefab_chat_alliance_explore_invite_LL" )},
		};


		public static Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> chatViewDictRight = new Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> ()
		{
			//出现热更消息气泡皮肤资源在这里
			{ CommonEnum.EMsgType.MSG_CHAT_TEST , new CommonAssetPathInfo( "gui/chat_gui.unity3d", "prefab_chat_alliance_explore_invite_RR" )},
		};


		/// <summary>
		/// Returns null for any type other than MSG_CHAT_TEST; for that type the raw bytes are
		/// parsed by TestChatContent.setInfo.
		/// </summary>
		public static BaseChatContent getChatContent (CommonEnum.EMsgType _msgType , ChatMsgPlayerInfo _playerInfo, EChatChannelType _channelType,List<byte> _content )
		{
			if(_msgType == CommonEnum.EMsgType.MSG_CHAT_TEST)
			{
				TestChatContent ret = new TestChatContent();
				ret.setInfo (_playerInfo,_channelType, _content);
				return ret;
			}
			return null;
		}

		/// <summary>
		/// For example, MSG_CHAT_TEST with _isLeft true loads the _LL prefab from
		/// gui/chat_gui.unity3d. An unsupported type still invokes a non-null callback with null,
		/// so a caller waiting on it gets an answer.
		/// </summary>
		public static void loadMono (CommonEnum.EMsgType _msgType, System.Boolean _isLeft, System.Action<GUIMonoSkin> _action)
		{
			Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> uiRes = _isLeft ? chatViewDictLeft : chatViewDictRight;
			if (_msgType == CommonEnum.EMsgType.MSG_CHAT_TEST && uiRes.ContainsKey(_msgType))
			{
				HotfixChatItemDetailCacheMgr.instance.loadRedPacketMono(_isLeft,uiRes[_msgType],_action);
				return;
			}
			if(null != _action)
			{
				_action(null);
			}
		}


		 /// <summary>
		 /// Unlike loadMono, an unsupported type never calls _action, so callers cannot rely on a
		 /// callback here.
		 /// </summary>
		 public static void loadItem(CommonEnum.EMsgType _msgType, System.Boolean _isLeft, System.Action<NPGGUISubWndCustom> _action, TestChatContent _content)
		 {
			Dictionary<CommonEnum.EMsgType, CommonAssetPathInfo> uiRes = _isLeft ? chatViewDictLeft : chatViewDictRight;
			if(_msgType == CommonEnum.EMsgType.MSG_CHAT_TEST && uiRes.ContainsKey(_msgType))
			{ 
				HotfixChatItemDetailCacheMgr.instance.loadRedPacketItem(_isLeft,uiRes[_msgType],_action,_content); 
			}
		 }

		 public static void pushBack(CommonEnum.EMsgType _msgType,NPGGUISubWndCustom _wndCustom)
		 {
			if(_msgType == CommonEnum.EMsgType.MSG_CHAT_TEST)
			{
				HotfixChatItemDetailCacheMgr.instance.pushBackRedPacketItem(_wndCustom); 
			}
		 }

		 public static void discard()
		 {
			 HotfixChatItemDetailCacheMgr.instance.discard();
		 }
	}
}

/*
 * Calls hotfix entry points the way the client does: each test resolves a public static method by
 * class name through reflection and invokes it. It then checks the boxed return value and, through
 * Host.errors, how many errors the call logged. The tests cover condition checks, player variable
 * reads, and the chat path from packet bytes to a content object to a loaded bubble window that is
 * then handed back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FENTEDOR;
using FENTEDOR.Hotfix;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>What the client calls by class name, through reflection as the client does.</summary>
    [Collection("Host")]
    public class EntryTests
    {
        /// <summary>
        /// The type is looked up in the assembly that holds HotfixMain under the FENTEDOR.Hotfix
        /// namespace, and only public static methods match; an unknown class or method name leaves
        /// a null and the call throws a NullReferenceException instead of failing an assertion.
        /// </summary>
        private static object call(string _class, string _method, params object[] _args)
        {
            Type type = typeof(HotfixMain).Assembly.GetType("FENTEDOR.Hotfix." + _class);
            return type.GetMethod(_method, BindingFlags.Public | BindingFlags.Static).Invoke(null, _args);
        }

        [Fact]
        public void AConditionOfAKnownTypeHoldsAndAnUnknownOneIsLoggedAndFails()
        {
            // The player argument is passed as null, and the result comes back boxed, so it is
            // compared as an object against a boxed true.
            Assert.Equal(true, call("HotfixPlayerCondition", "isEnable", null, "C_HOTFIX_CON_EXA", ""));
            object unknown = null;
            // The unknown condition type must log exactly one error and still return false rather
            // than throw; the result is captured inside the lambda so both outcomes can be
            // checked.
            Assert.Single(Host.errors(() => unknown = call("HotfixPlayerCondition", "isEnable", null, "C_NO_SUCH", "")));
            Assert.Equal(false, unknown);
        }

        [Fact]
        public void AVariableOfAKnownTypeIsReadAndAnUnknownOneIsLogged()
        {
            object fund = null;
            // A known variable type reads without any logged error; the value is a boxed long, so
            // 0L rather than 0 is needed for Assert.Equal to match.
            Assert.Empty(Host.errors(() => fund = call("HotfixPlayerVariable", "PlayerVariableValue", "ACTIVITY_FUND", 990L)));
            Assert.Equal(0L, fund);
            Assert.Single(Host.errors(() => call("HotfixPlayerVariable", "PlayerVariableValue", "NO_SUCH", 990L)));
        }

        [Fact]
        public void ChatReadsItsContentAndLoadsABubbleForIt()
        {
            // The chat body is a serialized test message carrying 77 and Ann, so getChatContent
            // parses real packet bytes handed over as a List<byte>.
            byte[] body = new global::Hotfix.HotfixCommon.Common_MsgChatTest(77, "Ann").makePackage();
            object content = call("HotfixChat", "getChatContent", CommonEnum.EMsgType.MSG_CHAT_TEST, new ChatMsgPlayerInfo(), EChatChannelType.WORLD, body.ToList());
            NPGGUISubWndCustom bubble = null;

            // loadItem hands the created window to the callback instead of returning it, so the
            // lambda captures it for the checks below.
            call("HotfixChat", "loadItem", CommonEnum.EMsgType.MSG_CHAT_TEST, true, (Action<NPGGUISubWndCustom>)(_item => bubble = _item), content);

            // The mini view text ends with the 77 and Ann that were written into the packet.
            Assert.Equal("哈哈哈哈=======77：Ann", ((TestChatContent)content).getMiniViewContent());
            Assert.IsType<GUIWndChatTestItem>(bubble);
            // The bubble is handed back under the same message type it was loaded for, and discard
            // follows, so the shared Host collection is left without it.
            call("HotfixChat", "pushBack", CommonEnum.EMsgType.MSG_CHAT_TEST, bubble);
            call("HotfixChat", "discard");
        }
    }
}

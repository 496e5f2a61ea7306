using System;
using System.Collections.Generic;
using System.Linq;
using ALPackage;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>The common windows, opened through the queue as the activities open them.</summary>
    [Collection("Host")]
    public class WindowTests
    {
        [Fact]
        public void CommonAwardShowsTheItemAndScoreItWasGiven()
        {
            Host.initHotfix();
            List<object> param = new List<object> { Host.item(1, 1001, 5), 120L, "#1_come_back" };

            Dictionary<string, string> shown = Host.labels(() =>
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/common.unity3d", "win_get_activity_reward_score", EALUIWndLayer.EPOPUP, param)));

            Assert.IsType<GUIWndCommonAward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            Assert.Equal("5", shown["txtNum"]);
            Assert.Contains("1001", shown["texName"]);
            Assert.Equal("#1_score 120", shown["texScore"]);
            Assert.Equal("#1_come_back", shown["texRemind"]);
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        [Fact]
        public void CommonGradeRewardCallsItsActionWhenHidden()
        {
            Host.initHotfix();
            int called = 0;
            List<object> param = new List<object> { new GSpriteIndex("icon"), 300L, "+50", "S", "#1_remind", (Action)(() => called++) };
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/common.unity3d", "win_get_activity_reward_score_grade", EALUIWndLayer.EPOPUP, param));
            Assert.Equal(0, called);

            NPGUIQueueMgr.instance.DoUIRollBackByEsc();

            Assert.Equal(1, called);
        }
    }
}

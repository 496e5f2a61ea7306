using System.Linq;
using ALBasicProtocolPack;
using Common;
using Hotfix.GC2GS.p200_MountainOp;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using Hotfix.HotfixEnum;
using Xunit;

namespace Hotfix.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void RequestFullPackageReadsBackAfterTheOrderBytes()
        {
            byte[] full = new GC2GS_200_002_ReqPlacePole(31, 1700000000123).makeFullPackage();

            Assert.Equal(new byte[] { 200, 2 }, full.Take(2).ToArray());
            GC2GS_200_002_ReqPlacePole back = new GC2GS_200_002_ReqPlacePole();
            back.readPackage(full.Skip(2).ToArray());
            Assert.Equal(31, back.getItemId());
            Assert.Equal(1700000000123, back.getTimeStamp());
        }

        [Fact]
        public void ReplyWithNestedListsAndItemsRoundTrips()
        {
            // As the server would write it: errCode, one reward of stage 7 with one item and openCount 2.
            ALProtocolBuf buf = ALProtocolBuf.allocate(4 + 2 + 4 + 8 + 2 + 4 + 20 + 4);
            buf.putInt(0);
            buf.putShort(1);
            buf.putInt(8 + 2 + 4 + 20 + 4);
            buf.putLong(7);
            buf.putShort(1);
            buf.putInt(20);
            Host.item(3, 1001, 5).PutUnzipBuf(buf);
            buf.putInt(2);

            GS2GC_209_006_RetDrawSpoilsReward msg = new GS2GC_209_006_RetDrawSpoilsReward();
            msg.readPackage(buf.getBuf());

            Hotfix.HotfixCommon.Archery_Reward reward = Assert.Single(msg.getRewardList());
            Assert.Equal(7, reward.getStageId());
            Assert.Equal(2, reward.getOpenCount());
            Common_ItemInfo item = Assert.Single(reward.getItemList());
            Assert.Equal((3, 1001L, 5L), (item.getItemType(), item.getSubId(), item.getCount()));
            Assert.Equal(buf.getBuf(), msg.makePackage());
        }

        [Fact]
        public void BoundedReadKeepsDefaultsPastTheBound()
        {
            byte[] body = new GC2GS_200_002_ReqPlacePole(31, 99).makePackage();

            GC2GS_200_002_ReqPlacePole back = new GC2GS_200_002_ReqPlacePole();
            back.ReadUnzipBuf(new ALProtocolBuf(body), 8);

            Assert.Equal(31, back.getItemId());
            Assert.Equal(0, back.getTimeStamp());
        }

        [Fact]
        public void BufSizeCountsTheBytesOfANonAsciiString()
        {
            GS2GC_204_063_OnPuzzleMarquee msg = new GS2GC_204_063_OnPuzzleMarquee(42, "Ünïcødé 玩家", EPuzzleMarqueeType.GAIN_BOX, Host.item(1, 2, 3), EPuzzleActivityType.DIAMOND);

            byte[] body = msg.makePackage();
            Assert.Equal(msg.GetBufSize(), body.Length);

            GS2GC_204_063_OnPuzzleMarquee back = new GS2GC_204_063_OnPuzzleMarquee();
            back.readPackage(body);
            Assert.Equal("Ünïcødé 玩家", back.getPlayerName());
            Assert.Equal(EPuzzleMarqueeType.GAIN_BOX, back.getMarqueeType());
            Assert.Equal(EPuzzleActivityType.DIAMOND, back.getActivityType());
            Assert.Equal(2, back.getGainItem().getSubId());
        }
    }
}

/*
 * Builds replies and requests byte by byte as the server would, then reads them with the protocol
 * classes. One test checks that a list of nested structures holding items reads back to the right
 * values and writes back to the same bytes. The other checks that a read bounded by a byte count
 * leaves later fields at their defaults.
 */
using ALBasicProtocolPack;
using Common;
using Hotfix.GC2GS.p200_MountainOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using Xunit;

namespace Hotfix.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void ReplyWithNestedListsAndItemsRoundTrips()
        {
            // As the server would write it: errCode, one reward of stage 7 with one item and openCount 2.
            ALProtocolBuf buf = ALProtocolBuf.allocate(4 + 2 + 4 + 8 + 2 + 4 + 20 + 4);
            buf.putInt(0);
            buf.putShort(1);
            // Each list element is preceded by its byte length: stage 8, item count 2, item length
            // 4, item 20 and openCount 4, which makes 38.
            buf.putInt(8 + 2 + 4 + 20 + 4);
            buf.putLong(7);
            buf.putShort(1);
            // The item's own length prefix is 20, for its int type and its two longs.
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
            // Writing the message again gives the same bytes, length prefixes included.
            Assert.Equal(buf.getBuf(), msg.makePackage());
        }

        [Fact]
        public void BoundedReadKeepsDefaultsPastTheBound()
        {
            byte[] body = new GC2GS_200_002_ReqPlacePole(31, 99).makePackage();

            GC2GS_200_002_ReqPlacePole back = new GC2GS_200_002_ReqPlacePole();
            // With a bound of 8 bytes the item id is read, but the timestamp past the bound is not
            // read.
            back.ReadUnzipBuf(new ALProtocolBuf(body), 8);

            Assert.Equal(31, back.getItemId());
            Assert.Equal(0, back.getTimeStamp());
        }
    }
}

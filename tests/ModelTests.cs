using FENTEDOR;
using Hotfix.GS2GC.p200_MountainOp;
using Hotfix.GS2GC.p201_IntimacyOp;
using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.GS2GC.p205_FoodOp;
using Hotfix.GS2GC.p206_TaskOp;
using Hotfix.GS2GC.p207_FruitOp;
using Hotfix.GS2GC.p208_OnTimeGiftOp;
using Xunit;

namespace Hotfix.Tests
{
    [Collection("Host")]
    public class ModelTests
    {
        [Fact]
        public void InitComponentsCallsBackOnceEveryComponentHasItsData()
        {
            Host.regDealers(200, 70, new GSSubDealer_200_001_RetMountainInfo());
            Host.regDealers(201, 70, new GSSubDealer_201_001_RetIntimacy());
            Host.regDealers(204, 200, new GSSubDealer_204_001_RetPuzzleInit(), new GSSubDealer_204_101_RetPuzzleInit());
            Host.regDealers(205, 70, new GSSubDealer_205_001_RetFoodInit());
            Host.regDealers(206, 70, new GSSubDealer_206_001_RetTaskInit());
            Host.regDealers(207, 70, new GSSubDealer_207_001_RetFruitInit(), new GSSubDealer_207_007_RetExchangePlateList());
            Host.regDealers(208, 70, new GSSubDealer_208_001_RetOnTimeGiftInit());
            bool? result = null;

            Host.initComponents(_allDone => result = _allDone);
            Assert.Null(result);

            Host.receive(new GS2GC_200_001_RetMountainInfo());
            Host.receive(new GS2GC_201_001_RetIntimacy());
            Host.receive(new GS2GC_204_001_RetPuzzleInit());
            Host.receive(new GS2GC_204_101_RetPuzzleInit());
            Host.receive(new GS2GC_205_001_RetFoodInit());
            Host.receive(new GS2GC_206_001_RetTaskInit());
            Host.receive(new GS2GC_207_001_RetFruitInit());
            Assert.Null(result);
            Host.receive(new GS2GC_207_007_RetExchangePlateList());
            Host.receive(new GS2GC_208_001_RetOnTimeGiftInit());

            Assert.True(result);
        }

        [Fact]
        public void APacketThatNoDealerTakesIsDropped()
        {
            Host.regDealers(209, 70, new GSSubDealer_209_050_OnAddTarget());

            Assert.False(NPGSProtocolDispather.instance.dealPacket(new byte[] { 209, 61, 0, 0, 0, 0 }));
            Assert.False(NPGSProtocolDispather.instance.dealPacket(new byte[] { 199, 1 }));
        }
    }
}

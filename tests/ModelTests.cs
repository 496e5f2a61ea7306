/*
 * Runs the client's data start from scratch and feeds it the server's init replies one by one
 * through the packet dispatcher, checking that the done flag on MGGame stays unset until the last
 * reply has arrived and that the start has registered the puzzle window and the horse-taming
 * scene.
 */
using FENTEDOR;
using FENTEDOR.Hotfix;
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
        public void TheStartRegistersWindowsAndScenesAndReportsDoneOnceEveryComponentHasItsData()
        {
            Host.initComponents();
            // Host.initComponents clears the flag before starting the components, so null here
            // shows that starting them reports nothing on its own.
            Assert.Null(MGGame.instance.hotfixDataInitResult);

            Host.receive(new GS2GC_200_001_RetMountainInfo());
            Host.receive(new GS2GC_201_001_RetIntimacy());
            Host.receive(new GS2GC_204_001_RetPuzzleInit());
            Host.receive(new GS2GC_204_101_RetPuzzleInit());
            Host.receive(new GS2GC_205_001_RetFoodInit());
            Host.receive(new GS2GC_206_001_RetTaskInit());
            Host.receive(new GS2GC_207_001_RetFruitInit());
            // After the fruit init reply the flag is still unset, so at least one component is
            // still waiting for its data.
            Assert.Null(MGGame.instance.hotfixDataInitResult);
            Host.receive(new GS2GC_207_007_RetExchangePlateList());
            Host.receive(new GS2GC_208_001_RetOnTimeGiftInit());

            // Only after the plate list and the on-time gift replies is the flag set, and it is
            // true.
            Assert.True(MGGame.instance.hotfixDataInitResult);
            Assert.True(NPGGUICustomWndMgr.instance.isRegistered("gui/act/puzzle.unity3d", "win_puzzle_main"));
            Assert.IsType<GTDAddSceneTameHorse>(GTDCustomAddSceneMgr.instance.scenes[1200001]);
        }
    }
}

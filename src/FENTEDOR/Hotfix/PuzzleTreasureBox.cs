/*
 * Client copy of a Puzzle_TreasureBox message: the instance id, the helper players and two
 * countdowns. The server's millisecond countdowns are stored as absolute deadlines in whole
 * seconds on Time.realtimeSinceStartup, so later checks compare them against that same clock.
 * update recomputes both deadlines from the current time and refills the helper list in place.
 */
using System;
using System.Collections.Generic;
using Hotfix.HotfixCommon;
using UnityEngine;

namespace FENTEDOR.Hotfix {
    public class PuzzleTreasureBox {
        public long instanceId;
        public long cdMs;
        public List<Puzzle_PlayerBaseInfo> assistPlayerList;
        public long inviteTime;
        /// <summary>
        /// True while the invite deadline is still ahead of the current whole-second clock. It
        /// turns false once the clock reaches the deadline.
        /// </summary>
        public bool hasSendInvite => inviteTime - (long)Time.realtimeSinceStartup > 0;

        public PuzzleTreasureBox(Puzzle_TreasureBox _puzzleTreasureBox) {
            if (_puzzleTreasureBox == null) {
                return;
            }

            instanceId = _puzzleTreasureBox.getInstanceId();
            // Holds seconds, not milliseconds, as an absolute time. For example, a getCdMs of 2500
            // gives 2500/1000f = 2.5, rounded up to 3. With the clock at 100.7, truncated to 100,
            // the stored value is 103.
            cdMs = (long)Math.Ceiling(_puzzleTreasureBox.getCdMs() / 1000f) + (long)Time.realtimeSinceStartup;
            assistPlayerList = new List<Puzzle_PlayerBaseInfo>();
            assistPlayerList.AddRange(_puzzleTreasureBox.getAssistPlayerList());
            inviteTime = (long)Math.Ceiling(_puzzleTreasureBox.getInviteTimeCdMs() / 1000f) + (long)Time.realtimeSinceStartup;
        }

        public void update(Puzzle_TreasureBox _puzzleTreasureBox) {
            if (_puzzleTreasureBox == null) {
                return;
            }

            instanceId = _puzzleTreasureBox.getInstanceId();
            cdMs = (long)Math.Ceiling(_puzzleTreasureBox.getCdMs() / 1000f) + (long)Time.realtimeSinceStartup;
            inviteTime = (long)Math.Ceiling(_puzzleTreasureBox.getInviteTimeCdMs() / 1000f) + (long)Time.realtimeSinceStartup;
            if (assistPlayerList == null) {
                assistPlayerList = new List<Puzzle_PlayerBaseInfo>();
            }

            assistPlayerList.Clear();
            assistPlayerList.AddRange(_puzzleTreasureBox.getAssistPlayerList());
        }
    }
}

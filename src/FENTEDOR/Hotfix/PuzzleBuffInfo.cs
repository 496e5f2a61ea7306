/*
 * Client copy of a Puzzle_Buff message: the buff type and the ids of its selected items. The
 * constructor and update both copy the message's list entries into a list this object owns, so
 * later changes to the message list don't reach it. update refills the existing list in place. A
 * null message leaves the object as it was; after a null constructor argument, selectedItemList is
 * null until update creates it.
 */
using System.Collections.Generic;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix {
    public class PuzzleBuffInfo {
        public HotfixEnum.EPuzzleBuffType buffType;
        public List<long> selectedItemList;
        
        public PuzzleBuffInfo(Puzzle_Buff _puzzleBuff) {
            if (_puzzleBuff == null) {
                return;
            }

            buffType = _puzzleBuff.getBuffType();
            selectedItemList = new List<long>();
            selectedItemList.AddRange(_puzzleBuff.getSelectedItemList());
        }

        public void update(Puzzle_Buff _puzzleBuff) {
            if (_puzzleBuff == null) {
                return;
            }

            buffType = _puzzleBuff.getBuffType();
            if (selectedItemList == null) {
                selectedItemList = new List<long>();
            }

            selectedItemList.Clear();
            selectedItemList.AddRange(_puzzleBuff.getSelectedItemList());
        }
    }
}

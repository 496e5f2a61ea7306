/*
 * Holds one pole section's material id, offset and score, copied from a Mount_PoleSection when
 * MountainGameData builds its block list.
 */
using ALPackage;
using Hotfix;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
    public class Block
    {
        public long material_Id;        //材料ID
        public float offset;            //偏移
        public int score;                //分数

        public Block(Mount_PoleSection _poleSection)
        {
            material_Id = _poleSection.getMaterial_Id();
            offset = _poleSection.getOffset();
            score = _poleSection.getScore();
         }
    }
}

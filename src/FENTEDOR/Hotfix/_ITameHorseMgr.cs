/*
 * Declares the read-only camera origin offset that a tame-horse manager exposes.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public interface _ITameHorseMgr
    {
        //摄像机原点  
        Vector3 cameraOffset { get; }


    }
}

/*
 * Declares a read-only camera offset that an archery manager must expose.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public interface _IArcheryMgr
    {
        Vector3 cameraOffset { get; }
    }
}

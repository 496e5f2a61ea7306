using ALPackage;
using UnityEngine;
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Camera controller that moves the camera's origin and origin focus by the archery manager's
    /// scroll offset, so the camera follows the scrolling stage.
    /// </summary>
    public class ArcheryCameraContorller : _IALCameraExtraController
    {
        public bool enable
        {
            get { return true; }
        }

        public _IArcheryMgr _m_mgrArcheryMgr;

        public ArcheryCameraContorller(_IArcheryMgr _mgr)
        {
            _m_mgrArcheryMgr = _mgr;
        }
        public Vector3 getExtraFocusPosition()
        {
            return Vector3.zero;
        }

        public Vector3 getExtraOriginFocusPosition()
        {
            return _m_mgrArcheryMgr.cameraOffset;
        }

        public Vector3 getExtraOriginPosition()
        {
            return _m_mgrArcheryMgr.cameraOffset;
        }

        public Vector3 getExtraPosition()
        {
            return Vector3.zero;
        }
    }
}

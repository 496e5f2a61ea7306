/*
 * Camera extra controller for horse-taming scenes. Its enable flag is always true, the origin
 * position and origin focus both follow the manager's cameraOffset, and the plain position and
 * focus extras are always zero.
 */
using ALPackage;
using UnityEngine;
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    public class TameHorseCameraContorller : _IALCameraExtraController
    {
        public bool enable
        {
            get { return true; }
        }

        /// <summary>
        /// Read on every getter call, so the camera tracks the offset as it changes.
        /// </summary>
        public _ITameHorseMgr _m_mgrHorseMgr;

        public TameHorseCameraContorller(_ITameHorseMgr _mgr)
        {
            _m_mgrHorseMgr = _mgr;
        }
        public Vector3 getExtraFocusPosition()
        {
            return Vector3.zero;
        }

        public Vector3 getExtraOriginFocusPosition()
        {
            return _m_mgrHorseMgr.cameraOffset;
        }

        public Vector3 getExtraOriginPosition()
        {
            return _m_mgrHorseMgr.cameraOffset;
        }

        public Vector3 getExtraPosition()
        {
            return Vector3.zero;
        }
    }
}

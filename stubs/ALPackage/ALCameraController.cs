// Stand-in for the client's camera control (ALPackage.ALCameraController, _IALCameraExtraController,
// WCGCameraController): each frame check puts the control camera at the scene's camera setting
// moved by the extra controller's offsets, looking at the setting's focus moved the same way.
// Once an extra controller is set, the check runs on every frame, as the client's does.
using UnityEngine;

namespace ALPackage
{
    public interface _IALCameraExtraController
    {
        bool enable { get; }
        Vector3 getExtraFocusPosition();
        Vector3 getExtraOriginFocusPosition();
        Vector3 getExtraOriginPosition();
        Vector3 getExtraPosition();
    }

    public class ALCameraSetting
    {
        public Vector3 cameraPosition;
        public Vector3 focusPosition;
        public float fieldOfView = 60f;
    }

    public class ALCameraController
    {
        public Camera controlCamera = new GameObject("control_camera").AddComponent<Camera>();

        private ALCameraSetting _m_setting = new ALCameraSetting();
        private _IALCameraExtraController _m_extra;

        public void setCamera(ALCameraSetting _setting)
        {
            _m_setting = _setting ?? new ALCameraSetting();
            frameCheck();
        }

        private bool _m_bFrameTask;

        /// <summary>From then on the camera checks its frame on every frame of the host clock, as the client's does.</summary>
        public void setStaticExtraController(_IALCameraExtraController _extra)
        {
            _m_extra = _extra;
            if (!_m_bFrameTask)
                _onFrame();
            _m_bFrameTask = true;
        }

        private void _onFrame()
        {
            frameCheck();
            ALMonoTaskMgr.instance.schedule(0, _onFrame);
        }

        public void frameCheck()
        {
            bool useExtra = null != _m_extra && _m_extra.enable;
            Vector3 origin = _m_setting.cameraPosition + (useExtra ? _m_extra.getExtraOriginPosition() + _m_extra.getExtraPosition() : Vector3.zero);
            Vector3 focus = _m_setting.focusPosition + (useExtra ? _m_extra.getExtraOriginFocusPosition() + _m_extra.getExtraFocusPosition() : Vector3.zero);
            controlCamera.fieldOfView = _m_setting.fieldOfView;
            controlCamera.transform.position = origin;
            if ((focus - origin).sqrMagnitude > 1e-8f)
                controlCamera.transform.LookAt(focus);
        }
    }
}

public class WCGCameraController : ALPackage.ALCameraController
{
    public static readonly WCGCameraController instance = new WCGCameraController();
}

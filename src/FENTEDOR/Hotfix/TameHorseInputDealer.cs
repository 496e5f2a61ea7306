/*
 * Base input dealer for horse-taming scenes; all its touch handlers are empty virtual methods for
 * subclasses to override. Its only work is in OnEnter, which installs a TameHorseCameraContorller
 * over the stored manager, applies the scene's camera setting, runs a frame check, and enables the
 * controlled camera if one exists. setSceneRef must be called before OnEnter, as both scene
 * classes shown here do right after construction.
 */
using FENTEDOR;
using FENTEDOR.Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class TameHorseInputDealer : _IDefaultInputDealer
    {
        private TDSceneRefObj _m_rfTDSceneRef;

        private _ITameHorseMgr _m_mgrGame;

        private bool _m_bIsAddedNode;

        /// <summary>
        /// Stores the scene ref whose camera_setting OnEnter applies and the manager whose
        /// cameraOffset the camera follows.
        /// </summary>
        public void setSceneRef(TDSceneRefObj _tdSceneRef, _ITameHorseMgr _mgr)
        {
            _m_rfTDSceneRef = _tdSceneRef;
            _m_mgrGame = _mgr;
        }

        /// <summary>
        /// 帧更新函数
        /// </summary>
        public virtual void onUpdate()
        {
        }

        public virtual void onPress(GameObject _go, TouchInfo _touchInfo)
        {
        }

        public virtual void onUnPress(GameObject _go, TouchInfo _touchInfo)
        {
        }

        public virtual void OnDragStart(GameObject _go, TouchInfo _touchInfo, float _pressToDragTime)
        {
        }

        public virtual void OnDrag(GameObject _go, Vector2 _delta, TouchInfo _touchInfo)
        {
        }

        public virtual void OnDragEnd(GameObject _go, TouchInfo _touchInfo)
        {
        }

        public virtual void OnClick(GameObject _go, TouchInfo _touchInfo)
        {
        }

        public virtual void OnHold(GameObject _go, TouchInfo _touchInfo, float _holdingTime)
        {
        }

        public virtual void OnScaleChg(float _changeValue)
        {
        }

        /// <summary>
        /// Not virtual, so subclasses keep this camera setup unchanged.
        /// </summary>
        public void OnEnter()
        {
            WCGCameraController.instance.setStaticExtraController(new TameHorseCameraContorller(_m_mgrGame));
            WCGCameraController.instance.setCamera(_m_rfTDSceneRef.camera_setting);
            WCGCameraController.instance.frameCheck();

            if (WCGCameraController.instance.controlCamera != null)
                WCGCameraController.instance.controlCamera.enabled = true;
        }

        public void OnExit()
        {
        }
    }
}

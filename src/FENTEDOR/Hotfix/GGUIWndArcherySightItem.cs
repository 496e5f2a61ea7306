/*
 * A pooled UI marker that remembers one archery enemy unit and is placed over a screen point. The
 * host sets the enemy with setInfo and moves the marker with setPos whenever the point changes.
 * Hiding, resetting or discarding clears the enemy reference, so enemyUnit is null on a marker
 * that has been recycled. The rectTransform is looked up once, when initialisation completes,
 * which the constructor starts through initWnd.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndArcherySightItem : NPGGUISubWndCustom
    {
        public RectTransform rectTransform;

        private ArcheryGameUnitEnemy _m_enemyUnit;
        public ArcheryGameUnitEnemy enemyUnit { get { return _m_enemyUnit; } }

        public GGUIWndArcherySightItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        {
            _m_enemyUnit = null;
        }

        protected override void _onReset()
        {
            _m_enemyUnit = null;
        }

        protected override void _onDiscard()
        {
            _m_enemyUnit = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            // Looked up by property name on the skin; setPos relies on this transform and on its
            // parent being a RectTransform.
            rectTransform = base.wnd.GetSingleProperty("rectTransform") as RectTransform;
        }

        public void setInfo(ArcheryGameUnitEnemy _enemyUnit)
        {
            _m_enemyUnit = _enemyUnit;
        }

        /// <summary>
        /// Converts a screen point into the local space of this marker's parent through the UI camera;
        /// the result does not depend on the marker's own current placement.
        /// </summary>
        public void setPos(Vector2 _screenPos)
        {
            if (null == base.wnd)
                return;
            Vector2 _localPos = new Vector2();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.rectTransform.parent as RectTransform, _screenPos, WCGSingleton<MGGame>.instance.mainCamera.uiCamera, out _localPos);
            ALUGUICommon.setUIPos(this.rectTransform, _localPos);
        }
    }
}

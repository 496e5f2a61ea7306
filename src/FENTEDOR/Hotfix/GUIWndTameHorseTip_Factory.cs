/*
 * Factory hook that builds a GUIWndTameHorseTip from the given asset path, object name and layer.
 */
namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseTip_Factory : ICustomWndFactory
    {
        #region ICustomWndFactory

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseTip(_assetPath, _objName, _layer);
        }

        #endregion
    }
}

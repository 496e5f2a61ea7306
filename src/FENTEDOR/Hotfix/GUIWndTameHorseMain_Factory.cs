/*
 * Factory hook that builds a GUIWndTameHorseMain from the given asset path, object name and layer.
 */
namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseMain_Factory : ICustomWndFactory
    {
        #region ICustomWndFactory

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseMain(_assetPath, _objName, _layer);
        }

        #endregion
    }
}

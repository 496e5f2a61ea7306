/*
 * Factory hook that builds a GUIWndTameHorseGame from the given asset path, object name and layer.
 */
namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseGame_Factory : ICustomWndFactory
    {
        #region ICustomWndFactory

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseGame(_assetPath, _objName, _layer);
        }

        #endregion
    }
}

/*
 * Factory hook that builds a GUIWndTameHorseGainRecord from the given asset path, object name and
 * layer.
 */
namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseGainRecord_Factory : ICustomWndFactory
    {
        #region ICustomWndFactory

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseGainRecord(_assetPath, _objName, _layer);
        }

        #endregion
    }
}

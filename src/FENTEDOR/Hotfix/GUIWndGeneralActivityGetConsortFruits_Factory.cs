/*
 * Builds a GUIWndGeneralActivityGetConsortFruits from the given asset path, object name and layer
 * for callers working through ICustomWndFactory.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;

    public class GUIWndGeneralActivityGetConsortFruits_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndGeneralActivityGetConsortFruits(_assetPath, _objName, _layer);
        }
    }
}

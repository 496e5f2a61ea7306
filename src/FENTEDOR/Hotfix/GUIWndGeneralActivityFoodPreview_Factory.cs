/*
 * Builds a GUIWndGeneralActivityFoodPreview from the given asset path, object name and layer for
 * callers working through ICustomWndFactory.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;

    public class GUIWndGeneralActivityFoodPreview_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndGeneralActivityFoodPreview(_assetPath, _objName, _layer);
        }
    }
}

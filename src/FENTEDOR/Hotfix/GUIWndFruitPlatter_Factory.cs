/*
 * Builds the fruit platter window from the asset path, object name and layer the custom window
 * system supplies.
 */
using FENTEDOR.CustomUI;


namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitPlatter_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndFruitPlatter(_assetPath, _objName, _layer);
        }
    }
}

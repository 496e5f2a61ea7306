/*
 * Builds a GGUIWndCutFruitGame window by passing the asset path, object name and layer straight to
 * its constructor.
 */
namespace FENTEDOR.Hotfix
{
    public class GGUIWndCutFruitGame_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath,
            string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GGUIWndCutFruitGame(_assetPath, _objName, _layer);
        }
    }
}

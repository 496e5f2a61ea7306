/*
 * Builds a GGUIWndEnergyBuy, passing the asset path, object name and layer unchanged to its
 * constructor.
 */
namespace FENTEDOR.Hotfix
{
    public class GGUIWndEnergyBuy_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GGUIWndEnergyBuy(_assetPath, _objName, _layer);
        }
    }
}

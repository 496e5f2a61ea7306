/*
 * Factory that the custom-window system calls to build the food choose-tip window from asset path,
 * object name and layer.
 */
namespace FENTEDOR.Hotfix
{
    public class GUIWndGeneralActivityFoodChooseTip_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndGeneralActivityFoodChooseTip(_assetPath, _objName, _layer);
        }
    }
}

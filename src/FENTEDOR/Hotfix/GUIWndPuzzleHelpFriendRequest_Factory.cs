/*
 * Builds a GUIWndPuzzleHelpFriendRequest from the given asset path, object name and layer through
 * ICustomWndFactory.
 */
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleHelpFriendRequest_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath,string _objName,EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleHelpFriendRequest(_assetPath, _objName, _layer);
        }
    }
}

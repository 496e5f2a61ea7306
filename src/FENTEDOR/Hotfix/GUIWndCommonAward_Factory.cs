/*
 * Lets the window system create the award popup from an asset path, object name and layer without
 * naming its concrete type.
 */
using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonAward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndCommonAward(_assetPath, _objName, _layer);
        }
    }
}

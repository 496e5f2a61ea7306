/*
 * Builds a GUIWndFruitsell selling window by passing the asset path, object name and layer
 * straight to its constructor.
 */
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitsell_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath,
            string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndFruitsell(_assetPath, _objName, _layer);
        }
    }
}

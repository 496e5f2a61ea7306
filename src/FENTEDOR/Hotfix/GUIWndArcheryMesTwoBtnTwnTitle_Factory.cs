/*
 * Builds GUIWndArcheryMesTwoBtnTwnTitle windows for the custom window system, passing the asset
 * path, object name and layer through unchanged.
 */
using ALPackage;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryMesTwoBtnTwnTitle_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArcheryMesTwoBtnTwnTitle(_assetPath, _objName, _layer);
        }
    }
}

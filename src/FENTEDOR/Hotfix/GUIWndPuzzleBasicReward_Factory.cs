/*
 * Creates a GUIWndPuzzleBasicReward from the given asset path, object name and layer, and returns
 * it as the base NPGGUIWndCustom type.
 */
using Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleBasicReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return (NPGGUIWndCustom)new GUIWndPuzzleBasicReward(_assetPath, _objName, _layer);
        }
    }
}

/*
 * Builds a GUIWndPuzzleMapDoneReward from the given asset path, object name and layer for callers
 * that create windows through ICustomWndFactory.
 */
using Hotfix;
using UnityEngine;
using FENTEDOR.CustomUI;
using Hotfix.HotfixCommon;
using ALPackage;

namespace FENTEDOR.Hotfix
{
   	public class GUIWndPuzzleMapDoneReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd( string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleMapDoneReward(_assetPath, _objName, _layer);
        }
    }
}

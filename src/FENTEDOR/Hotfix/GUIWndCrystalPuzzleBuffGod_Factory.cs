/*
 * Builds a GUIWndCrystalPuzzleBuffGod from an asset path, object name and layer for
 * ICustomWndFactory callers.
 */
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;

namespace FENTEDOR.Hotfix
{
    // 以下是工厂类相关
    public class GUIWndCrystalPuzzleBuffGod_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndCrystalPuzzleBuffGod(_assetPath, _objName, _layer);
		}
	}

}

/*
 * Creates GUIWndPuzzleBuffLuck windows for the custom window system from asset path, object name
 * and layer.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
	public class GUIWndPuzzleBuffLuck_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndPuzzleBuffLuck(_assetPath, _objName, _layer);
		}
	}
}

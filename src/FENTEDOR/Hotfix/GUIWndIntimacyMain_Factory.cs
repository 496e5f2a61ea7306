/*
 * Creates the main intimacy window, passing asset path, object name and layer unchanged to its
 * constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ALPackage;

namespace FENTEDOR.Hotfix
{
	public class GUIWndIntimacyMain_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndIntimacyMain(_assetPath, _objName, _layer);
		}
	}
}

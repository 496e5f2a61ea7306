/*
 * Builds a GUIWndArcheryGame from the asset path, object name and layer it receives.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryGame_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArcheryGame(_assetPath, _objName, _layer);
        }

    }
}

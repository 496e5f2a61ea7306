/*
 * Factory that creates the hero select window from an asset path, object name and layer.
 */
using System;
using ALPackage;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace FENTEDOR.Hotfix
{
    public class GUIWndMountainHeroSelect_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndMountainHeroSelect(_assetPath, _objName, _layer);
        }
    }
}

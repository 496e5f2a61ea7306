/*
 * createWnd builds a new GUIWndFruitBusiness from the given asset path, object name and layer.
 */
using UnityEngine;
using FENTEDOR;
using FENTEDOR.CustomUI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndFruitBusiness_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndFruitBusiness(_assetPath, _objName, _layer);
        }
    }
}

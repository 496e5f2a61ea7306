/*
 * Factory that builds the archery buy window as a GGUIWndArcheryBuy from the given asset path,
 * object name and layer.
 */
using ALPackage;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Profiling;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GGUIWndArcheryBuy_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GGUIWndArcheryBuy(_assetPath, _objName, _layer);
        }
    }
}

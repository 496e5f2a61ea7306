/*
 * Lets the window system create the rolling reward window: createWnd builds one from the asset
 * path, object name and UI layer it receives and returns it as the common custom-window type.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using WCGTool;
using FENTEDOR;
using Hotfix;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 滚动奖励界面
    /// </summary>
    public class GUIWndCrystalPuzzleRollReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndCrystalPuzzleRollReward(_assetPath, _objName, _layer);
        }
    }


}

/*
 * Adds horse tooltips to horse-taming input: in single-player mode, a click on a horse object
 * queues the tooltip window with the horse ref and touch info.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{ 
    public class TameHorseClickInputDealer : TameHorseInputDealer
    {
        public override void OnClick(GameObject _go, TouchInfo _touchInfo)
        {
            // Any other game mode, or a click that resolves to no horse ref, does nothing.
            if (TameHorseGameMgr.instance.gameModel != TameHorseGameMgr.GameModel.SINGLE) return;

            TameHorseHorseRefObj _horseRef = TameHorseGameMgr.instance.getHorseRefByGo(_go);
            if (_horseRef != null) {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/tame.unity3d", "win_horse_tooltip", ALPackage.EALUIWndLayer.WND_LAYER_TIP, new object[] { _horseRef, _touchInfo }, 0, null, true, false, false, false));
            }
        }
    }
}

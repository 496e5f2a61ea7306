/*
 * Lazily created singleton for the archery main scene. It looks up the scene ref for its fixed
 * scene id in the global table and leaves every lifecycle hook empty. It ignores no game objects,
 * returning null for that set, and hands input to a plain ClickInputDealer built from the scene
 * ref.
 */
using FENTEDOR;
using UnityEngine;
using System.Collections.Generic;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GTDAddSceneArcheryMain : GTDAddSceneCustom
    {
        private static GTDAddSceneArcheryMain _g_instance;

        public static GTDAddSceneArcheryMain instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddSceneArcheryMain() : _g_instance; }
        }

        public const long sceneId = 1900002;

        protected override TDSceneRefObj getSceneRef()
        {
            return GRefdataCoreMgr.instance.tdSceneRefMap.getRef(GTDAddSceneArcheryMain.sceneId, true);
        }

        protected override void onSceneLoaded()
        {
        }

        protected override void onSceneDiscarded()
        {
        }

        protected override void onActivateScene()
        {
        }

        protected override void onSwitchEnterScene()
        {
        }

        protected override void onSwitchQuitScene()
        {
        }

        protected override HashSet<string> ignoreGameObject()
        {
            return null;
        }

        /// <summary>
        /// Creates a new dealer each time the base class asks for one; the scene keeps no reference
        /// to it.
        /// </summary>
        protected override _IDefaultInputDealer getSceneInputerDealer(TDSceneRefObj sceneRef)
        {
            return new ClickInputDealer(sceneRef);
        }
    }
}

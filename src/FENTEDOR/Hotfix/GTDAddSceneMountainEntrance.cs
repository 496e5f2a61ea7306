/*
 * Lazily created singleton for the mountain entrance scene. It looks up the scene ref for its
 * fixed scene id in the global table and leaves every lifecycle hook empty. It returns null for
 * the ignored-object set and routes input to a plain ClickInputDealer built from the scene ref.
 */
using ALPackage;
using FENTEDOR;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GTDAddSceneMountainEntrance : GTDAddSceneCustom
    {
        public const long sceneId = 1500001;

        private static GTDAddSceneMountainEntrance _g_instance;

        public static GTDAddSceneMountainEntrance instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddSceneMountainEntrance() : _g_instance; }
        }

        protected override TDSceneRefObj getSceneRef()
        {
            return GRefdataCoreMgr.instance.tdSceneRefMap.getRef(GTDAddSceneMountainEntrance.sceneId, true);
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
        /// Creates a new dealer on each call; the scene keeps no reference to it.
        /// </summary>
        protected override _IDefaultInputDealer getSceneInputerDealer(TDSceneRefObj sceneRef)
        {
            return new ClickInputDealer(sceneRef);
        }
    }
}

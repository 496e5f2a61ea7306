/*
 * Maps each pod_id in the archery_pos table to a camera field of view. pod_id is both the parsed
 * key column and the value _refId returns.
 */
using UnityEngine;
using Hotfix;

namespace FENTEDOR.Hotfix {
    /// <summary>活动-箭射数据</summary>
    public class ArcheryPosRefObj : BasicCSVRefdata {
        public long pod_id;
        public float camera_fov;

        public override long _refId {
            get { return pod_id; }
        }

        protected override void _parseFromString(string _line) {
            pod_id = getLong("pod_id", true);
            camera_fov = getFloat("camera_fov", true);
        }
        
        public static string assetPath {
            get {
                return "refdata/game_refdata.unity3d";
            }
        }

        public static string objName {
            get {
                return "archery_pos";
            }
        }
    }
}

/*
 * Creates and recycles jewel GameObjects through a lazily built static
 * GameObject_CacheMgrAutoLoad, keyed by the prefab path from the jewel config. createJewel returns
 * a JewelMoveInfo only if the cache hands the object back during the popItem call itself; an
 * object that arrives later is pushed straight back, and the caller has already received null.
 * pushBackJewel hides a special jewel's effect before returning the object, and discardAll
 * discards the cache and clears the field, so the next access builds a new one.
 */
using System;
using ALPackage;
using FENTEDOR.GameTable;
using UnityEngine;
using Random = System.Random;

namespace FENTEDOR.Hotfix
{
    public class JewelGameObjectMgr
    {
        private static JewelGameObjectMgr _g_instance;

        public static JewelGameObjectMgr instance
        {
            get
            {
                if (_g_instance == null)
                {
                    _g_instance = new JewelGameObjectMgr();
                }

                return _g_instance;
            }
        }

        /// <summary>
        /// Static, so the same cache is shared by every use of the manager.
        /// </summary>
        private static GameObject_CacheMgrAutoLoad _m_goCacheMgr;

        private static GameObject_CacheMgrAutoLoad GoCacheMgr
        {
            get
            {
                if (_m_goCacheMgr == null)
                {
                    _m_goCacheMgr = new GameObject_CacheMgrAutoLoad("JewelGoRoot");
                }

                return _m_goCacheMgr;
            }
        }

        /// <summary>
        /// Returns null if the config is missing, if loading fails, or if the object is not
        /// delivered before popItem returns.
        /// </summary>
        public JewelMoveInfo createJewel(long _jewelId, long _uniqueId, JewelPosition _curPosition,
            JewelPosition _nextPosition, long _startAngle)
        {
            JewelMoveInfo jewelMoveInfo = null;
            var jewelRef = HotfixRefdataCoreMgr.instance.jewelCore.getRef(_jewelId);
            if (jewelRef == null)
            {
                return null;
            }

            var assetPath = jewelRef.prefab_name;
            bool popReturned = false;
            
            GoCacheMgr.popItem(assetPath, (_key, _jewelObj) =>
            {
                if (_jewelObj == null)
                {
                    Debug.LogError("jewel加载失败 " + _key);
                    return;
                }

                // After createJewel has returned, nobody can receive a late object, so it goes
                // back to the cache.
                if (popReturned)
                {
                    GoCacheMgr.pushBackItem(_key, _jewelObj);
                    return;
                }


                _jewelObj.transform.SetParent(_curPosition.transform);
                _jewelObj.transform.localPosition = Vector3.zero;
                
                _jewelObj.gameObject.SetActive(true);

                _jewelObj.transform.localScale = Vector3.one;

                var imageObj = _jewelObj.transform.Find("image_jewel");
                if (imageObj != null)
                {
                    // Sets the world z rotation to 90 minus the start angle: a start angle of 30
                    // gives 60 degrees.
                    imageObj.rotation = Quaternion.Euler(0, 0, 90f + _startAngle * -1);
                }

                jewelMoveInfo = new JewelMoveInfo(_jewelId, _uniqueId, _key, _jewelObj, _curPosition, _nextPosition, _startAngle);
            });
            popReturned = true;

            return jewelMoveInfo;
        }

        public void pushBackJewel(JewelMoveInfo _jewelMoveInfo)
        {
            if (_jewelMoveInfo == null)
            {
                return;
            }
            
            // The special effect is disabled so a reused jewel does not show it.
            if (_jewelMoveInfo.IsSpecial)
            {
                var specialSfx = _jewelMoveInfo.JewelGameObject.gameObject.transform.Find("go_special_sfx_parent");
                if (specialSfx != null)
                {
                    ALUGUICommon.setGameObjDisable(specialSfx.gameObject);
                }
            }
            
            GoCacheMgr.pushBackItem(_jewelMoveInfo.UniqueKey, _jewelMoveInfo.JewelGameObject);
        }

        public void discardAll()
        {
            if (GoCacheMgr != null)
            {
                GoCacheMgr.discard();
            }

            _m_goCacheMgr = null;
        }
    }
}

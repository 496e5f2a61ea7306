/*
 * Wraps one horse entry from the server's horse list: the horse ref id, the area id, and the
 * matching horse and area config objects, both looked up at construction. Each instance also takes
 * a client-only uniqueId from a static counter, so two horses with the same ref id and area can
 * still be told apart.
 */
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix {
    public class TameHorseHorseInfo {

        private long _m_lHorseId;
        private long _m_lAreaId;
        private long _m_lUniqueId;
        private TameHorseHorseRefObj _m_rfBase;
        private TameHorseAreaRefObj _m_rfArea;

        /// <summary>
        /// Shared by all instances and changed only in the constructor, so it is never reset.
        /// </summary>
        private static long _m_lCurUniqueId = 0;

        /// <summary>马匹refid</summary>
        public long refId {
            get {
                return _m_lHorseId;
            }
        }

        /// <summary>区域ID</summary>
        public long areaId {
            get {
                return _m_lAreaId;
            }
        }

        /// <summary>获得马匹配置数据</summary>
        public TameHorseHorseRefObj baseRef {
            get {
                return _m_rfBase;
            }
        }

        /// <summary>获得区域配置数据</summary>
        public TameHorseAreaRefObj areaRef {
            get {
                return _m_rfArea;
            }
        }

        /// <summary>获得唯一id</summary>
        public long uniqueId {
            get {
                return _m_lUniqueId;
            }
        }

        public TameHorseHorseInfo(TameHorse_HorseInfo _msg) {
            _m_lHorseId = _msg.getHorseId();
            _m_lAreaId = _msg.getPositionId();
            // Post-increment: the first instance gets 0 and the next 1. Rebuilding the list in
            // ActivityTameHorseComponent gives every horse a new, higher id instead of reusing the
            // old ones.
            _m_lUniqueId = _m_lCurUniqueId++;

            _m_rfBase = HotfixRefdataCoreMgr.instance.tameHorseHorseCore.getRef(_m_lHorseId);
            _m_rfArea = HotfixRefdataCoreMgr.instance.tameHorseAreaCore.getRef(_m_lAreaId);
        }
    }
}

/*
 * Wraps one TameHorse_HorseCount entry from a batch-catch reply: the horse ref id, its count, and
 * its TameHorseHorseRefObj. The config object is looked up once from tameHorseHorseCore when the
 * wrapper is built.
 */
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix {
    public class TameHorseHorseBatchInfo {

        private long _m_lHorseId;
        private long _m_lCount;
        private TameHorseHorseRefObj _m_rfBase;

        /// <summary>马匹refid</summary>
        public long refId {
            get {
                return _m_lHorseId;
            }
        }

        /// <summary>马匹数量</summary>
        public long count {
            get {
                return _m_lCount;
            }
        }

        /// <summary>获得配置数据</summary>
        public TameHorseHorseRefObj baseRef {
            get {
                return _m_rfBase;
            }
        }

        public TameHorseHorseBatchInfo(TameHorse_HorseCount _msg) {
            _m_lHorseId = _msg.getHorseId();
            _m_lCount = _msg.getCount();

            _m_rfBase = HotfixRefdataCoreMgr.instance.tameHorseHorseCore.getRef(_m_lHorseId);
        }
    }
}

/*
 * Wraps one gained-item server record. It keeps the millisecond timestamp, a DateTime made from it
 * by TimeUtil.FromUTCMilliseconds, and the item as CommonItemData.
 */
using System;
using Hotfix.GS2GC;
using Hotfix.HotfixCommon;
namespace FENTEDOR.Hotfix
{
	public class GainItemInfo
	{
		private long _m_lGainTimeMs;
		private DateTime _m_dtGainTime;
		private CommonItemData _m_ifItem;
		public long gainTimeMs { get { return _m_lGainTimeMs; } }
		public DateTime gainTime { get { return _m_dtGainTime; } }

		public CommonItemData itemData { get { return _m_ifItem; } }
		public GainItemInfo(TameHorse_GainItemInfo _msg)
		{
			_m_lGainTimeMs = _msg.getGainTimeMs();
			_m_ifItem = new CommonItemData(_msg.getGainItem());
			_m_dtGainTime = TimeUtil.FromUTCMilliseconds(_m_lGainTimeMs);
		}
	}
}

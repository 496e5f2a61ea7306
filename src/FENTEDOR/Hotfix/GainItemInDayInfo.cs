/*
 * Collects the gained items that belong to one calendar date. A gained item is accepted only when
 * its gainTime has the same year, month and day as the date. Rejected items leave the list
 * unchanged and return false, which lets callers try the next date.
 */
using System;
using System.Collections.Generic;
namespace FENTEDOR.Hotfix
{
	public class GainItemInDayInfo
	{
		private List<CommonItemData> _m_listGainItem;
		private int _m_iYear;
		private int _m_iMonth;
		private int _m_iDay;
		public int year { get { return _m_iYear; } }
		public int month { get { return _m_iMonth; } }
		public int day { get { return _m_iDay; } }
		public List<CommonItemData> gainItemList { get { return _m_listGainItem; } }

		public GainItemInDayInfo(int _year, int _month, int _day)
		{
			_m_iYear = _year;
			_m_iMonth = _month;
			_m_iDay = _day;

			_m_listGainItem = new List<CommonItemData>();
		}

		/// <summary>
		/// Only the date part of the DateTime is kept, so any time of day on that date creates the
		/// same grouping key.
		/// </summary>
		public GainItemInDayInfo(DateTime _today)
		{
			_m_iYear = _today.Year;
			_m_iMonth = _today.Month;
			_m_iDay = _today.Day;

			_m_listGainItem = new List<CommonItemData>();
		}

		public bool addGainItem(GainItemInfo _gainItem)
		{
			if (_chechInDay(_gainItem))
			{
				_m_listGainItem.Add(_gainItem.itemData);
				return true;
			}

			return false;
		}

		private bool _chechInDay(GainItemInfo _gainItem)
		{
			return (_gainItem.gainTime.Year == year && _gainItem.gainTime.Month == month && _gainItem.gainTime.Day == day);
		}
	}
}

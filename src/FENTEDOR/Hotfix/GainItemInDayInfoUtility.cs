/*
 * Groups gained items by calendar date and supplies two comparators for sorting the groups.
 * makeGainItemInDayInfoDataList builds the groups in order of first appearance. The comparators
 * order by year, then month, then day, with descending the exact reverse of ascending, and can be
 * passed to List.Sort.
 */
using System.Collections.Generic;
namespace FENTEDOR.Hotfix
{
	public static class GainItemInDayInfoUtility
	{
		public static int ascenedingSortOrder(GainItemInDayInfo _a, GainItemInDayInfo _b)
		{
			if (_a.year > _b.year)
			{
				return 1;
			}

			if (_a.year < _b.year)
			{
				return -1;
			}

			if (_a.month > _b.month)
			{
				return 1;
			}

			if (_a.month < _b.month)
			{
				return -1;
			}

			if (_a.day > _b.day)
			{
				return 1;
			}

			if (_a.day < _b.day)
			{
				return -1;
			}

			return 0;
		}

		public static int descendingSortOrder(GainItemInDayInfo _a, GainItemInDayInfo _b)
		{
			if (_a.year > _b.year)
			{
				return -1;
			}

			if (_a.year < _b.year)
			{
				return 1;
			}

			if (_a.month > _b.month)
			{
				return -1;
			}

			if (_a.month < _b.month)
			{
				return 1;
			}

			if (_a.day > _b.day)
			{
				return -1;
			}

			if (_a.day < _b.day)
			{
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// For each item it tries every existing group and opens a new group when none accepts it.
		/// For example, items on Jan 2, Jan 1 and Jan 2 give [Jan 2 with 2 items, Jan 1 with 1
		/// item], unsorted. A null source gives an empty list.
		/// </summary>
		public static List<GainItemInDayInfo> makeGainItemInDayInfoDataList(List<GainItemInfo> _sourceList)
		{
			List<GainItemInDayInfo> _list = new List<GainItemInDayInfo>();
			if (_sourceList == null)
			{
				return _list;
			}

			for (int i = 0; i < _sourceList.Count; ++i)
			{
				bool _isFind = false;
				for (int j = 0; j < _list.Count; ++j)
				{
					if (_list[j].addGainItem(_sourceList[i]))
					{
						_isFind = true;
						break;
					}
				}

				if (!_isFind)
				{
					GainItemInDayInfo _info = new GainItemInDayInfo(_sourceList[i].gainTime);
					_info.addGainItem(_sourceList[i]);
					_list.Add(_info);
				}
			}

			return _list;
		}
	}
}

/*
 * Holds values of the fruits_other table: the constructor hands the resource core, bundle path and
 * object name to the CSVRefGeneralCore base, and _parseFromString fills each field from its column
 * by name, using the item parsers for the item columns.
 */
using System;
using System.Collections.Generic;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 洗食材其他表
	/// </summary>
	public class FruitsOtherRefObj : CSVRefGeneralCore
	{
		public bool is_exchange;//显示兑换食材 是否显示
		public CommonItem exchange_commonitem_show;//兑换显示items 图标显示
		public CommonCostItem exchange_commonitem;//兑换显示items果盘显示，数量显示
		public CommonCostItem exchange_cost_commonitem;//兑换需要消耗的额外资源
		public List<string> exchange_bubble_list;//显示兑换时对话时说的话

		public FruitsOtherRefObj( RefdataResCore _resCore, string _assetPath, string _objName ) : base( _resCore, _assetPath, _objName )
		{
		}

		protected override void _parseFromString()
		{
			// Convert.ToBoolean on a string takes only "true" or "false" in any case and throws
			// FormatException on anything else; a null string, such as an absent column, gives
			// false.
			is_exchange = Convert.ToBoolean(getString("is_exchange"));
			exchange_commonitem_show = CommonItem.readFromStr(getString("exchange_commonitem_show"));
			exchange_commonitem = CommonCostItem.readFromStr(getString("exchange_commonitem"));
			exchange_cost_commonitem = CommonCostItem.readFromStr(getString("exchange_cost_commonitem"));
			exchange_bubble_list = getList<string>("exchange_bubble_list", true);
		}

		public static string assetPath{ get { return "refdata/game_refdata.unity3d"; } }
		public static string objName{ get { return "fruits_other"; } }
	}
}

/*
 * Serializable pair that binds a jewel ID to the common tab widget that shows it. The necklace
 * window builds one for each tab slot before creating the jewel tab from it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using WCGCommon;

namespace FENTEDOR.Hotfix
{
    [Serializable]
    public class GUIWndIntimacyJewelSelectTabMono
    {
        [Header("珠宝ID")]
        public long jewelId;
        [Header("通用页签脚本")]
        public GGUIMonoCommonTab monoTab;

        #region 初始化

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="_jewelId">珠宝ID</param>
        /// <param name="_monoTab">通用页签脚本</param>
        public GUIWndIntimacyJewelSelectTabMono(long _jewelId, GGUIMonoCommonTab _monoTab)
        {
            this.jewelId = _jewelId;
            this.monoTab = _monoTab;
        }

        #endregion
    }
}

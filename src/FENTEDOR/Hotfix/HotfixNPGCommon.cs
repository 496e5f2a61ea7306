/*
 * Maps a CommonItem to data depending on whether it is a hero or a consort member. Head icon and
 * td_show come from the matching reference table, and unlock state comes from the player's
 * matching component. isItemEnough checks a cost either against a count the caller already knows
 * or by deferring to NPGCommon.isItemEnough.
 */
using System; 
using UnityEngine;
using Hotfix;

namespace FENTEDOR.Hotfix
{
     public class HotfixNPGCommon
    {
        public static global::GSpriteIndex getHeadIcon(CommonItem _commonItem)
        {
            if (_commonItem == null)
            {
                return null;
            }
            // Only HERO and MEMBER_UNION are handled; any other item type, or an id missing from
            // its table, returns null.
            switch(_commonItem.itemType){
                case CommonEnum.EItemType.HERO:
                    HeroRefObj refObj = GRefdataCoreMgr.instance.heroRefCore.getRef(_commonItem.itemId);
                    if(refObj == null){
                        return null;
                    }
                    return refObj.head_icon;
                case CommonEnum.EItemType.MEMBER_UNION:
                    global::ConsortRefObj tmpConsortRefObj = GRefdataCoreMgr.instance.consortRefCore.getRef(_commonItem.itemId);
                    if(tmpConsortRefObj == null){
                        return null;
                    }
                    return tmpConsortRefObj.icon;
            }   
            return null;
        }

        public static global::GActorIndex getTdShow(CommonItem _commonItem)
        {
            if (_commonItem == null)
            {
                return null;
            }
            // Same lookup as getHeadIcon, but returns the td_show field of whichever reference
            // object matches.
            switch(_commonItem.itemType){
                case CommonEnum.EItemType.HERO:
                    HeroRefObj refObj = GRefdataCoreMgr.instance.heroRefCore.getRef(_commonItem.itemId);
                    if(refObj == null){
                        return null;
                    }
                    return refObj.td_show;
                case CommonEnum.EItemType.MEMBER_UNION:
                    global::ConsortRefObj tmpConsortRefObj = GRefdataCoreMgr.instance.consortRefCore.getRef(_commonItem.itemId);
                    if(tmpConsortRefObj == null){
                        return null;
                    }
                    return tmpConsortRefObj.td_show;
            }   
            return null;
        }

        public static bool isUnlock(CommonItem _commonItem)
        {
            if(_commonItem == null)
            return false;
            // Any other item type counts as locked and returns false.
            switch(_commonItem.itemType){
                case CommonEnum.EItemType.HERO:
                    return NPPlayer.instance.heroComp.isHeroUnlock(_commonItem.itemId);
                case CommonEnum.EItemType.MEMBER_UNION:
                   return NPPlayer.instance.consortComp.isConsortUnlock(_commonItem.itemId);
            }
            return false;
        }

        /// <summary>
        /// A _hasCount of 0 or more is a count supplied by the caller, while the default -1 means
        /// look it up. With a cost of 5, _hasCount 7 returns true, and 3 returns false and shows
        /// the not-enough popup if _popNotEnough is set. _priceItem must be non-null when a count
        /// is supplied.
        /// </summary>
        public static bool isItemEnough(CommonCostItem _priceItem, System.Boolean _popNotEnough, int _hasCount = -1,System.Boolean _isNeedAlter = true)
        {
            if (_hasCount >= 0 && _hasCount >= _priceItem.count)
            {
                return true;
            }
            else if (_hasCount >= 0 && _hasCount < _priceItem.count)
            { 
                if(_popNotEnough)
                {
                    global::WCGSingleton<global::UniformItemSqliteAssistant>.instance.popItemNotEnough(_priceItem.item.itemType,_priceItem.item.itemId);
                } 
                return false;
            }
            else
            {   
                return NPGCommon.isItemEnough(_priceItem, _popNotEnough, true);
            }
            
        }
    }
}

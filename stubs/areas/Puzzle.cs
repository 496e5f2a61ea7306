// Stand-ins for the client and engine types that the puzzle and crystal puzzle hotfix files use
// and no other stand-in holds. Each says what it stands in for.
using System;
using System.Collections.Generic;
using CommonEnum;

namespace UnityEngine
{
    /// <summary>Stands in for the engine's UnityEngine.Vector4 (a shader parameter here).</summary>
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }
    }

    /// <summary>Stands in for the engine's UnityEngine.TextAnchor (where a layout puts its children).</summary>
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4 }

    /// <summary>Stands in for the engine's UnityEngine.Shader: each property name gets one id.</summary>
    public static class Shader
    {
        private static readonly Dictionary<string, int> _g_dicIds = new Dictionary<string, int>();

        public static int PropertyToID(string _name)
        {
            int id;
            if (!_g_dicIds.TryGetValue(_name, out id))
                _g_dicIds[_name] = id = _g_dicIds.Count + 1;
            return id;
        }
    }

    /// <summary>Stands in for the engine's UnityEngine.Renderer: nothing is rendered; a blank one has no material.</summary>
    public class Renderer : Component
    {
        public Material material;
    }
}

namespace FENTEDOR
{
    /// <summary>Stands in for the client's eCommonActivityType: activity ids.</summary>
    public enum eCommonActivityType
    {
        PuzzleActivity = 990,
        PuzzleCrystal = 1040,
    }

    /// <summary>Stands in for the client's GGameCommonInfo: greying an image is visual only.</summary>
    public static class GGameCommonInfo
    {
        public static void grayImage(UnityEngine.UI.Image _image) { }
        public static void disgrayImage(UnityEngine.UI.Image _image) { }
    }

    /// <summary>
    /// Stands in for the client's activity shop item (CommonActivityCommonShopItemInfo): one price a
    /// piece, so buying n costs n times the price.
    /// </summary>
    public class CommonActivityCommonShopItemInfo
    {
        public long activityId;
        public long id;
        public CommonCostItem price;

        public CommonCostItem getCostByBuyNum(int _num)
        {
            return null == price ? null : new CommonCostItem(price.item, price.count * _num);
        }
    }

    /// <summary>Stands in for the client's GQueueAddNodeItemBatch: the batch-buy window of a shop item (id: the shop item id).</summary>
    public class GQueueAddNodeItemBatch : GClientQueueNode
    {
        public readonly CommonActivityCommonShopItemInfo shopItem;
        public readonly string tipKey;

        public GQueueAddNodeItemBatch(CommonActivityCommonShopItemInfo _shopItem, string _tipKey) : base(null == _shopItem ? 0 : _shopItem.id)
        {
            shopItem = _shopItem;
            tipKey = _tipKey;
        }

        public readonly _IGGUIBatchItem batchItem;

        /// <summary>The form for a thing made in batches: the window's default, the most the player can pay for, is made at the next step of the host clock.</summary>
        public GQueueAddNodeItemBatch(_IGGUIBatchItem _batchItem, string _tipKey) : base(null == _batchItem ? 0 : _batchItem.Id)
        {
            batchItem = _batchItem;
            tipKey = _tipKey;
            ALPackage.ALMonoTaskMgr.instance.schedule(0, () => { if (null != _batchItem && _batchItem.calcBatchBuyNumMax() > 0) _batchItem.reqBatchDo(_batchItem.calcBatchBuyNumMax()); });
        }
    }

    /// <summary>Stands in for the client's PlayerIconBgkInfo: a head border the player owns.</summary>
    public class PlayerIconBgkInfo
    {
        public long id;
    }

    /// <summary>Stands in for the client's player info component: the owned head borders, which the host side fills.</summary>
    public class PlayerInfoComponent
    {
        public readonly Dictionary<long, PlayerIconBgkInfo> iconBgks = new Dictionary<long, PlayerIconBgkInfo>();

        /// <summary>The owned border, or null.</summary>
        public PlayerIconBgkInfo getPlayerIconBgkInfo(long _id)
        {
            PlayerIconBgkInfo info;
            iconBgks.TryGetValue(_id, out info);
            return info;
        }
    }

    /// <summary>Stands in for the client's uniform item: "not enough, go to where it is got" is recorded for the host side.</summary>
    public class UniformItem
    {
        public EItemType itemType;
        public long itemId;

        public void dealNotEnougthGoto() { UniformItemSqliteAssistant.gotoItems.Add(this); }
    }

    /// <summary>Stands in for the client's UniformItemSqliteAssistant: the uniform item of a kind and id.</summary>
    public class UniformItemSqliteAssistant
    {
        /// <summary>Host side: each item whose "go to" was dealt, in order.</summary>
        public static readonly List<UniformItem> gotoItems = new List<UniformItem>();

        public UniformItem getUnifromItem(EItemType _itemType, long _itemId)
        {
            return new UniformItem { itemType = _itemType, itemId = _itemId };
        }
    }
}

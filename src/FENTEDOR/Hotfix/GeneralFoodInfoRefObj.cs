/*
 * Maps each food_info row's id, which serves as its lookup key, to the CommonItem parsed from its
 * common_item cell.
 */
namespace FENTEDOR.Hotfix
{
  public class GeneralFoodInfoRefObj : BasicCSVRefdata
  {
      public  long id; //物品id
      public  CommonItem common_item; //通用物品
      public override long _refId { get { return id; } }
      protected override void _parseFromString( string _line )
      {
          id = getLong( "id" );
          common_item = CommonItem.readFromStr( getString( "common_item" ) );
      }
  
  	public static string assetPath { get { return "refdata/game_refdata.unity3d";}}
  	public static string objName{ get { return "food_info"; } }
  }
}

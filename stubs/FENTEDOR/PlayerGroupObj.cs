// Stand-ins for the client's player variable and condition groups (FENTEDOR.PlayerVariableGroupObj,
// PlayerConditionGroupObj), which a table field may hold: here they keep the text they were read from.
namespace FENTEDOR
{
    public class PlayerVariableGroupObj
    {
        public string source;

        public static PlayerVariableGroupObj readVariableGroupAndCalculate(string _str, string _fieldName)
        {
            return new PlayerVariableGroupObj { source = _str };
        }
    }

    public class PlayerConditionGroupObj
    {
        public string source;

        public static PlayerConditionGroupObj readConditionGroupListAndCalculate(string _str, string _fieldName)
        {
            return new PlayerConditionGroupObj { source = _str };
        }
    }
}

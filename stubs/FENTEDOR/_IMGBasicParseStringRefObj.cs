// Stand-in for the client's FENTEDOR._IMGBasicParseStringRefObj: a table row parsed from one
// line of text under the table's title row.
using ALPackage;

namespace FENTEDOR
{
    public interface _IMGBasicParseStringRefObj : _IALBasicRefObj
    {
        void parseFromString(string _line, string[] _titleArray, string _contextString = null);
    }
}

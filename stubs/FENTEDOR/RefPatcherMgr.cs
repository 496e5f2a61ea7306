// Stand-in for the client's table patch manager (FENTEDOR.RefPatcherMgr, _IHotTablePatcher): the
// client hands it each table patch that the server sends, and it passes the text to the patchers
// registered for that table name, in their order.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FENTEDOR
{
    public interface _IHotTablePatcher
    {
        bool patchTable(TextReader _readStream);
        int getOrder();
        string getTableName();
        bool onlyServerUseLine(string _key);
    }

    public class RefPatcherMgr
    {
        public static readonly RefPatcherMgr instance = new RefPatcherMgr();

        private readonly List<_IHotTablePatcher> _m_lPatchers = new List<_IHotTablePatcher>();
        /// <summary>Columns that only the server reads; the client's own patchers skip them.</summary>
        public readonly HashSet<string> onlyServerUseFields = new HashSet<string>();

        public void registPatcher(_IHotTablePatcher _patcher)
        {
            _m_lPatchers.Add(_patcher);
        }

        public void addOnlyServerUse(List<string> _fields)
        {
            onlyServerUseFields.UnionWith(_fields);
        }

        /// <summary>The client's entry for a patch from the server. False when no patcher takes it or one fails.</summary>
        public bool patchTable(string _tableName, string _patchText)
        {
            bool result = false;
            foreach (_IHotTablePatcher patcher in _m_lPatchers.Where(_p => _p.getTableName() == _tableName).OrderBy(_p => _p.getOrder()))
            {
                result = patcher.patchTable(new StringReader(_patchText));
                if (!result)
                    break;
            }
            return result;
        }
    }
}

// Stand-in for the client's ALPackage.ALAutoExportVariableAttr: marks a table field that the
// readers leave alone.
using System;

namespace ALPackage
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ALAutoExportVariableAttr : Attribute
    {
        public bool ignoreReading;
    }
}

/*
 * Declares a class in the hotfix namespace with no members.
 */
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class ModelConst
    {
       
    }
}

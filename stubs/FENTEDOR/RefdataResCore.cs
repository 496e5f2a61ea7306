// Stand-in for the client's FENTEDOR.RefdataResCore: the loader of the table bundles.
using ALPackage;

namespace FENTEDOR
{
    public class RefdataResCore : _AALResourceCore
    {
        public static readonly RefdataResCore instance = new RefdataResCore();
    }
}

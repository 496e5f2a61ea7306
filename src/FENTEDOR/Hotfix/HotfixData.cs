/*
 * Holds process-wide flags, recording whether each of several activity screens is being entered
 * for the first time. The flags live in one shared instance that is created on first access
 * through instance, and every flag starts true.
 */
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class HotfixData
    {
        private static HotfixData _g_instance;
        public static HotfixData instance
        {
            get
            {
                if (_g_instance == null)
                {
                    _g_instance = new HotfixData();
                }
                return _g_instance;
            }
        }

        /// <summary>
        /// Public writable fields: nothing here sets them to false, so callers change them
        /// directly.
        /// </summary>
        public bool isFirstEnterMountain;
        public bool isFirstEnterHours;
        public bool isFirstEnterIntimacy;
        public bool isFirstEnterExchangeCutFruit;
        public bool isFirstEnterPuzzle;
        public bool isFirstEnterArchery;

        public HotfixData()
        {
            isFirstEnterMountain = true;
            isFirstEnterHours = true;
            isFirstEnterIntimacy = true;
            isFirstEnterExchangeCutFruit = true;
            isFirstEnterPuzzle = true;
            isFirstEnterArchery = true;
        }
    }
}

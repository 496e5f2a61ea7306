/*
 * Static helpers that destroy a Unity object after a null check. The overloads for a MonoBehaviour
 * or a window mono destroy the whole GameObject, while the one for any UnityEngine.Object destroys
 * that object itself.
 */
using UnityEngine;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class HofixCommon
    {
        /// <summary>
        /// releaseGameObj(监视器需要销毁的对象);
        /// </summary>
        public static void releaseGameObj(MonoBehaviour _obj)
        {
            // Unity's overloaded null comparison also treats already destroyed objects as null, so
            // a repeated release returns here instead of destroying again.
            if(null == _obj || null == _obj.gameObject)
            {
                return;
            }
            GameObject.Destroy(_obj.gameObject);
        }

        /// <summary>
        /// releaseGameObj(监视器需要销毁的对象);
        /// </summary>
        public static void releaseGameObj(Object _obj)
        {
            if(null == _obj)
            {
                return;
            }
            GameObject.Destroy(_obj);
        }

        /// <summary>
        /// releaseGameObj(监视器需要销毁的对象);
        /// </summary>
        public static void releaseGameObj(_AALBasicUIWndMono _wndMono)
        {
            if(null == _wndMono || null == _wndMono.gameObject)
            {
                return;
            }
            GameObject.Destroy(_wndMono.gameObject);
        }

        //十六进制位串 { 字符串弃用 }
        private static string g_sHexStrIdxString = "0123456789abcdef";
    }
}

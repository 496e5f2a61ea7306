// Stand-in for the client's UI helpers (ALPackage.ALUGUICommon): active flags for now.
using UnityEngine;

namespace ALPackage
{
    public static class ALUGUICommon
    {
        public static void setGameObjEnable(this GameObject _go, bool _enable = true) { _go?.SetActive(_enable); }
        public static void setGameObjEnable(Component _component, bool _enable) { _component?.gameObject.SetActive(_enable); }
        public static void setGameObjDisable(this GameObject _go) { _go?.SetActive(false); }

        public static void setLocalRotation(this Component _component, Vector3 _euler) { _component.transform.localEulerAngles = _euler; }
    }
}

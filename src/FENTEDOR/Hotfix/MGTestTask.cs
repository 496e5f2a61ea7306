using FENTEDOR.Hotfix;
using UnityEngine;
using ALPackage;
using ProductCloudServ;
using libx;
using LuaInterface;
using Mosframe;
using DG.Tweening;
using Template;

namespace FENTEDOR.Hotfix
{   
    /// <summary>
    /// Placeholder task whose deal does nothing.
    /// </summary>
    public class MGTestTask : _IALBaseMonoTask
    {

        public void deal()
        {
            
        }
    }
}

/*
 * Implements _IALBaseMonoTask with a deal method whose body is empty.
 */
using FENTEDOR.Hotfix;
using UnityEngine;
using ALPackage;
using DG.Tweening;

namespace FENTEDOR.Hotfix
{   
    public class MGTestTask : _IALBaseMonoTask
    {

        public void deal()
        {
            
        }
    }
}

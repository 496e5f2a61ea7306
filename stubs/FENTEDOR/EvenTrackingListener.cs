// Stand-in for the client's event tracking (FENTEDOR.EvenTrackingListener, EvenConst): keeps each
// step report where the host side reads it.
using System.Collections.Generic;

namespace FENTEDOR
{
    public class EvenTrackingListener
    {
        public static EvenTrackingListener instance { get { return WCGSingleton<EvenTrackingListener>.instance; } }

        public readonly List<string> reports = new List<string>();

        public void sendStepReport(StepData _step, string _desc, bool _immediately = false)
        {
            reports.Add(_step.stepId + " " + _desc);
        }
    }

    public static class EvenConst
    {
        public static readonly StepData INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_FAIL = new StepData(120010, 1);
        public static readonly StepData INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_DONE = new StepData(120011, 1);
    }
}

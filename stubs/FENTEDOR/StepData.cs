// Stand-in for the client's FENTEDOR.StepData: a tracking step (id and report weight) that the
// client's event tracker reports.
namespace FENTEDOR
{
    public class StepData
    {
        public int stepId;
        public int weight;

        public StepData(int _stepId, int _weight)
        {
            stepId = _stepId;
            weight = _weight;
        }
    }
}

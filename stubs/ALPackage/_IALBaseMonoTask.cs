// Stand-in for the client's ALPackage._IALBaseMonoTask: a task that the scheduler runs once.
namespace ALPackage
{
    public interface _IALBaseMonoTask
    {
        void deal();
    }
}

/*
 * Base classes for [Event] handlers; EventSystem.Run calls the one matching its argument count.
 */
namespace ETModel
{
    public abstract class AEvent
    {
        public abstract void Run();
    }

    public abstract class AEvent<A>
    {
        public abstract void Run(A a);
    }
}

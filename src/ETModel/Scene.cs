/*
 * Root entity type that Game.Scene creates lazily; it adds nothing to Entity.
 */
namespace ETModel
{
    public sealed class Scene : Entity
    {
    }
}

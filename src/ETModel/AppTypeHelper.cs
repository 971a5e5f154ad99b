/*
 * Is is true only when every bit of type is set in baseType, so None always passes.
 */
namespace ETModel
{
    public static class AppTypeHelper
    {
        public static bool Is(this AppType baseType, AppType type)
        {
            return (baseType & type) == type;
        }
    }
}

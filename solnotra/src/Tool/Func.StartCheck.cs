/*
 * IsXp is evaluated once, during Func's static initialization.
 */
namespace solnotra
{
    public static partial class Func
    {
        public static bool IsXp = StartCheck.GetIsXPOSystem();
    }
}

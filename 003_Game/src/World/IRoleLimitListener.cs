/*
 * Role limit property change, passing an int type with its new and old values.
 */
namespace World
{
    public interface IRoleLimitListener
    {
        void OnRoleLimitPropertyChange(int type, int value, int oldValue);
    }
}

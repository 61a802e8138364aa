/*
 * Single argument-free request to refresh a page.
 */
namespace World
{
    public interface IRingListener
    {
        void UpdatePage();
    }
}

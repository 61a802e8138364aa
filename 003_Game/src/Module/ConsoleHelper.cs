/*
 * Start and Stop are empty, so calling them has no effect.
 */
namespace Module
{
    public class ConsoleHelper
    {
        public ConsoleHelper()
        {
        }

        public static void Start()
        {
        }

        public static void Stop()
        {
        }
    }
}

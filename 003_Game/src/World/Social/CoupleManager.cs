/*
 * A single lazily created instance of the shared social member tracking, with its own members,
 * values and listener.
 */
namespace World.Social
{
    public class CoupleManager : SocialInstManager
    {
        private static CoupleManager instance;

        public CoupleManager():
            base()
        {

        }

        public static CoupleManager Instance()
        {
            if (instance == null)
                instance = new CoupleManager();
            return instance;
        }
    }
}

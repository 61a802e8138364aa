/*
 * A single lazily created instance of SocialInstManager's member and value tracking, kept separate
 * from every other social manager.
 */
namespace World.Social
{
    public class BrotherhoodManager : SocialInstManager
    {
        private static BrotherhoodManager instance;
        public BrotherhoodManager()
            : base()
        {

        }

        public static BrotherhoodManager Instance()
        {
            if (instance == null)
                instance = new BrotherhoodManager();
            return instance;
        }
    }
}

/*
 * A dialog that, on Awake, attaches a RoleInfoPage component to its child named RoleInfoPage and
 * exposes it read-only.
 */
namespace Game.UI
{
    public class CommonInfoDialog : Dialog
    {
        private RoleInfoPage m_cPage;

        protected override void Awake()
        {
            base.Awake();

            m_cPage = this.AddComponentToChild<RoleInfoPage>("RoleInfoPage", true);
        }

        public RoleInfoPage RoleInfoPage
        {
            get { return m_cPage; }
        }
    }
}

using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// Announcement banner (走马灯) of the main UI's top panel. Closing it also drops the queued and
    /// running messages.
    /// </summary>
    public class GallopDialog : Dialog
    {
        protected UIGallop _gallop;

        protected override void Awake()
        {
            base.Awake();

            _gallop = this.AddComponentToChild<UIGallop>("Gallop", true);
        }

        public void AddGallop(GallopInfo info)
        {
            if (null != _gallop)
            {
                _gallop.AddGallop(info);
            }
        }

        public override void Clear()
        {
            base.Clear();

            if (null != _gallop)
            {
                _gallop.RemoveAllItem();
            }
        }

        public override void Close()
        {
            base.Close();
            this.Clear();
        }
    }
}

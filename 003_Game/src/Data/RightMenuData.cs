/*
 * Loads the right-click menu table as a list, and Init groups its rows by menu type into _menus,
 * keeping table order within each type. One overload returns a whole menu; the other searches that
 * menu for one function ID. Both read only _menus, so Init must have run after LoadData for them
 * to find anything. Missing menus and missing functions are both logged.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Right-click menu entries grouped by menu type, in table order.
    /// </summary>
    public class RightMenuData : DataSource
    {
        static RightMenuData _instance = null;
        private List<RightMenuTemplate> _datasheet = new List<RightMenuTemplate>();
        /// <summary>
        /// Each list holds the entries of one menu type, in the order the rows appear in the table.
        /// </summary>
        private Dictionary<ushort, List<RightMenuTemplate>> _menus = new Dictionary<ushort, List<RightMenuTemplate>>();

        public static RightMenuData Instance()
        {
            if (_instance == null)
            {
                _instance = new RightMenuData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_RightMenu.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<RightMenuTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Cleared first, so a repeated Init rebuilds the groups instead of appending
            // duplicates.
            _menus.Clear();
            foreach (RightMenuTemplate template in _datasheet)
            {
                List<RightMenuTemplate> menu;
                if (!_menus.TryGetValue(template.MenuType, out menu))
                {
                    menu = new List<RightMenuTemplate>();
                    _menus[template.MenuType] = menu;
                }
                menu.Add(template);
            }
        }

        /// <summary>
        /// A type with no entries logs an error and returns null.
        /// </summary>
        public List<RightMenuTemplate> GetRightMenuTemplate(ushort menuType)
        {
            List<RightMenuTemplate> menu;
            // A menu type that had no rows is absent and yields null. An existing menu is never
            // empty, since Init creates a list only when it adds to it.
            _menus.TryGetValue(menuType, out menu);
            if (menu == null)
            {
                Module.Log.Error("RightMenuData.GetRightMenuTemplate can't find the menu:" + menuType);
            }
            // The returned list is the stored one, so changes made by a caller alter the menu for
            // every later lookup.
            return menu;
        }

        /// <summary>
        /// The entry of that function in that menu; a missing one logs an error and returns null.
        /// </summary>
        public RightMenuTemplate GetRightMenuTemplate(ushort menuType, ushort functionID)
        {
            // A missing menu type is logged by this call, so the function loop is skipped and only
            // that one error appears.
            List<RightMenuTemplate> menu = GetRightMenuTemplate(menuType);
            if (menu != null)
            {
                foreach (RightMenuTemplate template in menu)
                {
                    // The first entry with the function ID wins; any later duplicate in the same
                    // menu is never returned.
                    if (template.FunctionID == functionID)
                    {
                        return template;
                    }
                }
                Module.Log.Error("RightMenuData.GetRightMenuTemplate can't find the function:" + menuType + "," + functionID);
            }
            return null;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RightMenuTemplate
    {
        public ushort MenuType;
        public ushort FunctionID;
        public string FunctionText;
    }
}

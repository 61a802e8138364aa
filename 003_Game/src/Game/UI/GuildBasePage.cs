/*
 * Empty UIPage subclass used as the common base type for guild pages.
 */
using UnityEngine;
using Engine.UI;

// 公会基类页面
namespace Game.UI
{
    public class GuildBasePage : UIPage
    {
        public GuildBasePage()
        {

        }
    }
}

/*
 * Renders one entry of the occupation list from a pooled FactionOccupyListItemData, using a
 * countdown widget as the map name label.
 */
using Engine;
using Engine.Pool;
using Engine.Utility;
using Engine.UI;
using UnityEngine;

namespace Game.UI
{
    /// <summary>
    /// 帮派占领页面列表项
    /// </summary>
    public class FactionOccupyListItem : UIListItem, IListItemListener<FactionOccupyListItemData>
    {
        // 地图名称
        private UIDigitCountDown _mapName;
        protected override void Awake()
        {
            base.Awake();

            _mapName = AddComponentToChild<UIDigitCountDown>("MapName", true);
        }

        public void Assign(FactionOccupyListItemData data)
        {
            if (null != _mapName)
            {
                // A countdown is shown only when the map is occupied and time remains. For example
                // hasOccupy true with remainTime 30 shows the formatted countdown, while
                // remainTime 0 or hasOccupy false shows just mapName.
                if ( data.hasOccupy)
                { 
                    if (data.remainTime > 0)
                    {
                        _mapName.SetTextFormat(data.timeFormat);
                        _mapName.SetRemainTime(data.remainTime);
                    }
                    else
                    {
                        _mapName.SetText(data.mapName);
                    }
                }
                else
                {
                    _mapName.SetText(data.mapName);
                }
            }
        }
    }
}

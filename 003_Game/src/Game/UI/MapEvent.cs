/*
 * Turns raw hover and click input on a map into three event lists. onClick fires on a click,
 * onSuspension fires once the mouse has stayed still over the map for about half a second, and
 * onCancelSuspension fires when the mouse then moves or leaves. Update runs the hover check on a
 * fixed 0.033 s step, and OnHover resets the state on each entry.
 */
using System.Collections.Generic;
using UnityEngine;

using Engine.UI;

namespace Game.UI
{
    public class MapEvent : UIComponent
    {
        // 触发点击时间点
        const float TriggerTime = 0.033f;

        // 触发悬浮时间点
        const float TriggerHoverTime = 0.5f;

        // 计时器
        private float triggerTime = 0;

        // 时间计数
        private float triggerHoverTime = 0f;

        // 保持鼠标的位置
        private Vector3 holdLocation;

        // 是否在触发悬浮
        private bool suspending = false;

        // 是否在地图区域上
        private bool inMapRegion = false;

        // 点击触发
        public List<EventDelegate> onClick = new List<EventDelegate>();

        // 地图元素上触发
        public List<EventDelegate> onSuspension = new List<EventDelegate>();

        public List<EventDelegate> onCancelSuspension = new List<EventDelegate>();

        protected override void Awake()
        {
            base.Awake();
        }

        private void Update()
        {
            // Fixed-step timer: the countdown drops by the frame time, and when it reaches zero it
            // gains one step and runs one check. At 60 fps (0.0167 s frames) that is about every
            // second frame. A long frame leaves the countdown negative, so checks then run on the
            // following frames, at most one per frame.
            triggerTime -= Time.deltaTime;

            if (triggerTime <= 0)
            {
                triggerTime += TriggerTime;

                OnUpdate(TriggerTime);
            }
        }

        private void OnUpdate(float deltaTime)
        {
            if (inMapRegion)
            {
                // Unity's Vector3 equality is approximate, so tiny jitter still counts as still.
                // The hover time grows by 0.033 per check: after 15 checks it is 0.495 and after
                // 16 it is 0.528, so onSuspension fires once, on the 16th still check.
                if (holdLocation == GetMouseWorldPos())
                {
                    if (triggerHoverTime < TriggerHoverTime)
                    {
                        triggerHoverTime += deltaTime;
                    }

                    if (triggerHoverTime >= TriggerHoverTime && suspending == false)
                    {
                        suspending = true;

                        EventDelegate.Execute(onSuspension);
                    }
                }
                else
                {
                    if (triggerHoverTime != 0f)
                    {
                        triggerHoverTime = 0f;
                    }

                    holdLocation = GetMouseWorldPos();

                    if (suspending)
                    {
                        OnTriggerCancelSuspension();
                    }
                }
            }

            if (suspending && !inMapRegion)
            {
                OnTriggerCancelSuspension();
            }
        }

        private void OnTriggerCancelSuspension()
        {
            suspending = false;

            EventDelegate.Execute(onCancelSuspension);
        }

        void OnClick()
        {
            EventDelegate.Execute(onClick);
        }

        void OnHover(bool isOver)
        {
            inMapRegion = isOver;

            if (isOver)
            {
                triggerHoverTime = 0f;

                suspending = false;

                holdLocation = GetMouseWorldPos();
            }
        }



        public Vector3 GetMouseWorldPos()
        {
            return UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}

/*
 * Adds a long press to the NGUI event trigger. OnPress starts a timer, and Update adds
 * Time.deltaTime to it each frame while the press lasts. Once PressTime is reached, the
 * onLongPress delegates run and the timer stops. A drag whose total touch movement exceeds 50
 * units while the timer runs cancels it and runs onLongPressRelease instead. The press, drag and
 * long-press delegates run only while the shared static UIEventTrigger.current is null; it is set
 * to this component during the call and cleared afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Framework.NGUIExtended
{
    /// <summary>
    /// 为 UIEventTrigger 添加长按功能
    /// </summary>
    public class UIEventTriggerEx : UIEventTrigger
    {
        // 长按判定时间（秒）
        public static float PressTime = 0.5f;

        // 长按事件触发器
        public List<EventDelegate> onLongPress = new List<EventDelegate>();
        /// <summary>
        /// Run from OnDrag when a drag cancels a pending long press, not on an ordinary release.
        /// </summary>
        public List<EventDelegate> onLongPressRelease = new List<EventDelegate>();

        /// <summary>
        /// True while the long-press timer is running. It is cleared by a release, by the long
        /// press firing, or by a long enough drag.
        /// </summary>
        bool bPress = false;
        /// <summary>
        /// Seconds held so far, reset to 0 by each press or release that gets past the guard.
        /// </summary>
        float PressCurrentTime = 0f;

        /// <summary>
        /// A busy dispatcher or a disabled collider also skips the timer reset below, but a release
        /// always stops the long-press timer.
        /// </summary>
        void OnPress(bool pressed)
        {
            if (!pressed)
            {
                bPress = false;
            }
            if (UIEventTrigger.current != null || !isColliderEnabled)
            {
                return;
            }
            UIEventTrigger.current = this;
            if (pressed)
            {
                EventDelegate.Execute(onPress);
            }
            else
            {
                EventDelegate.Execute(onRelease);
            }
            UIEventTrigger.current = null;

            // 开始长按计时
            bPress = pressed;
            // bPress mirrors the press state here, so a release leaves the timer stopped and only
            // a press restarts it from zero.
            PressCurrentTime = 0;
        }

        void OnDragStart()
        {
            if (UIEventTrigger.current != null)
            {
                return;
            }
            UIEventTrigger.current = this;

            EventDelegate.Execute(onDragStart);

            UIEventTrigger.current = null;
        }

        void OnDragEnd()
        {
            if (UIEventTrigger.current != null)
            {
                return;
            }
            UIEventTrigger.current = this;

            EventDelegate.Execute(onDragEnd);

            UIEventTrigger.current = null;
        }

        void OnDrag(Vector2 delta)
        {
            if (UIEventTrigger.current != null)
            {
                return;
            }
            UIEventTrigger.current = this;

            EventDelegate.Execute(onDrag);

            UIEventTrigger.current = null;

            // totalDelta is the touch's movement since it went down. A drag of (30, 40) has
            // magnitude 50 and does not cancel, while (40, 40) ≈ 56.6 does.
            if (bPress &&UICamera.currentTouch != null&& UICamera.currentTouch.totalDelta.magnitude > 50)
            {
                bPress = false;
                // This runs outside the current guard, so these delegates see
                // UIEventTrigger.current as null.
                EventDelegate.Execute(onLongPressRelease);
            }
        }

        void Update()
        {
            if (bPress)
            {
                PressCurrentTime += Time.deltaTime;
                // With PressTime 0.5 and 60 fps frames of about 0.0167 s, the 30th frame reaches
                // the threshold.
                if (PressCurrentTime >= PressTime)
                {
                    OnLongPress();
                }
            }
        }

        void OnLongPress()
        {
            // If another trigger holds current, this early return leaves bPress set, so Update
            // retries on the next frame. After a successful run, clearing bPress makes the long
            // press fire once per press.
            if (UIEventTrigger.current != null)
            {
                return;
            }
            UIEventTrigger.current = this;

            EventDelegate.Execute(onLongPress);

            UIEventTrigger.current = null;

            bPress = false;
        }
    }
}

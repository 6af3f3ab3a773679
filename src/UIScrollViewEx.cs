/*
 * Extends the NGUI scroll view with two callbacks. scrollingBackground receives the horizontal
 * content overhang each time the scrollbars update, and onItemListEnd fires when
 * RestrictWithinBounds has to pull the content back inside the panel. Press and Drag follow the
 * base scroll view's input handling, and their restrict step calls this class's
 * RestrictWithinBounds, which can raise the list-end event. ResetPosition records the first local
 * position, which the end check compares against to tell a real scroll toward the bottom from a
 * pull at the start.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Scroll View")]
[RequireComponent(typeof(UIPanel))]
public class UIScrollViewEx : UIScrollView
{
    /// <summary>
    /// Defaults to true, so the list-end event is filtered by how far the view has moved from
    /// firstLocalPos. Set it to false to raise the event on every correction. It can only be
    /// written.
    /// </summary>
    private bool m_OnlyBottomEndCheck = true;
    /// <summary>
    /// Called from UpdateScrollbars with the content overhang on each side of the view, and only
    /// when the content has a positive width.
    /// </summary>
    public dgScrollingBackground scrollingBackground;
    public dgItemListEnd onItemListEnd;

    public bool OnlyBottomEndCheck
    {
        set { m_OnlyBottomEndCheck = value; }
    }

    /// <summary>
    /// Captured by ResetPosition while it is still zero. If the captured position is itself zero,
    /// the next reset captures it again.
    /// </summary>
    Vector3 firstLocalPos = Vector3.zero;

    [ContextMenu("Reset Clipping Position")]
    public void ResetPosition()
    {
        if (NGUITools.GetActive(this))
        {
            if (Vector3.zero == firstLocalPos)
            {
                firstLocalPos = transform.localPosition;
            }
            // Clearing the flag makes bounds recompute before the drag amount is applied.
            mCalculatedBounds = false;
            Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
            // pv is the pivot's 0–1 offset; a top-left pivot gives pv (0, 1) and a drag amount of
            // (0, 0). The first call moves the content without touching scrollbars, and the second
            // repeats it with scrollbar updates.
            SetDragAmount(pv.x, 1f - pv.y, false);
            SetDragAmount(pv.x, 1f - pv.y, true);
        }
    }

    public override void UpdateScrollbars(bool recalculateBounds)
    {
        base.UpdateScrollbars(recalculateBounds);

        if (scrollingBackground != null)
        {
            if (recalculateBounds)
            {
                // When recalculation is requested, the cached flag is cleared and mShouldMove is
                // refreshed before bounds is read below.
                mCalculatedBounds = false;
                mShouldMove = shouldMove;
            }

            Bounds b = bounds;
            Vector2 min = b.min;
            Vector2 max = b.max;

            if (scrollingBackground != null && max.x > min.x)
            {
                Vector4 clip = mPanel.finalClipRegion;
                // The clip width is rounded and made even before halving. A 301-unit clip gives
                // intViewSize 300 and halfViewSize 150, and soft clipping with softness 10 then
                // leaves 140.
                int intViewSize = Mathf.RoundToInt(clip.z);
                if ((intViewSize & 1) != 0) intViewSize -= 1;
                float halfViewSize = intViewSize * 0.5f;
                halfViewSize = Mathf.Round(halfViewSize);
                if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) halfViewSize -= mPanel.clipSoftness.x;

                float contentSize = max.x - min.x;
                float viewSize = halfViewSize * 2f;

                float minExt = min.x;
                float maxExt = max.x;
                float minView = clip.x - halfViewSize;
                float maxView = clip.x + halfViewSize;

                // minExt becomes how far the content sticks out past the left edge of the view,
                // and maxExt how far it sticks out past the right edge. With clip.x 0,
                // halfViewSize 140 and content from −200 to 500, minExt is 60 and maxExt is 360. A
                // negative value means that content edge lies inside the view.
                minExt = minView - minExt;
                maxExt -= maxView;

                // The inverted argument is always false from here.
                scrollingBackground.Invoke(minExt, maxExt, contentSize, viewSize, false);
            }
        }
    }

    public bool RestrictWithinBounds(bool instant)
    {
        return RestrictWithinBounds(instant, true, true);
    }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (mPanel == null) return false;
        Bounds b = bounds;
        // constraint is the offset needed to bring the content bounds back inside the clip region;
        // it is zero when the content already fits.
        Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);

        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;

        // A squared length of 0.1 is about 0.32 units. Smaller corrections count as in bounds and
        // return false without raising any event.
        if (constraint.sqrMagnitude > 0.1f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                Vector3 pos = mTrans.localPosition + constraint;
                pos.x = Mathf.Round(pos.x);
                pos.y = Mathf.Round(pos.y);
                // The target is rounded to whole units, and the returned spring's strength is
                // overwritten with 8 after Begin.
                SpringPanel.Begin(mPanel.gameObject, pos, 13f).strength = 8f;
            }
            else
            {
                // For an instant move, momentum is dropped on each corrected axis and scroll-wheel
                // motion stops.
                MoveRelative(constraint);

                if (Mathf.Abs(constraint.x) > 0.01f)
                    mMomentum.x = 0f;

                if (Mathf.Abs(constraint.y) > 0.01f)
                    mMomentum.y = 0f;

                if (Mathf.Abs(constraint.z) > 0.01f)
                    mMomentum.z = 0f;

                mScroll = 0f;
            }

            // The end event depends only on a correction having happened here, not on which edge
            // was crossed.
            if (onItemListEnd != null)
            {
                float panelRangeHalfX = mPanel.baseClipRegion.z * 0.5f;
                float panelRangeHalfY = mPanel.baseClipRegion.w * 0.5f;
                Vector2 max = new Vector2(bounds.max.x, bounds.max.y);
                Vector2 clipRange = new Vector2(mPanel.clipRange.x + panelRangeHalfX, mPanel.clipRange.y + panelRangeHalfY);
                if (m_OnlyBottomEndCheck)
                {
                    int iMaxX = (int)max.x, iMaxY = (int)max.y;
                    int iRangeX = (int)clipRange.x, iRangeY = (int)clipRange.y;

                    // 1. 临界判断
                    // 为了能增加滑动的体验，
                    // 应限制此事件的判断时机。
                    if (vertical == true)
                    {
                        // Vertical Scroll
                        float value = firstLocalPos.y - transform.localPosition.y;
                        // Only a move of more than 3 units toward the bottom from the first recorded
                        // position counts, so pulling past the top of a fresh list raises no end event.
                        // The vertical argument picks the axis, not the view's movement setting.
                        if (-3f <= value) { }
                        else
                        {
                            // 2. 触发物品列表到底事件
                            onItemListEnd();
                        }
                    }
                    else
                    {
                        // Horizontal
                        if (firstLocalPos.x != transform.localPosition.x)
                        {
                            // 2. 触发物品列表到底事件
                            onItemListEnd();
                        }
                    }
                }
                else
                {
                    // 触发物品列表到底事件
                    onItemListEnd();
                }
            }

            // Returns true whenever a correction was applied, whether or not the end event fired.
            return true;
        }
        return false;
    }

    /// <summary>
    /// contentMin and contentMax receive the left and right overhangs computed in UpdateScrollbars,
    /// not raw bounds.
    /// </summary>
    public delegate void dgScrollingBackground(float contentMin, float contentMax, float contentSize, float viewSize, bool inverted);

    public delegate void dgItemListEnd();

    /// <summary>
    /// A press stops momentum and springs, stores the hit point and drag plane, and snaps the clip
    /// offset and position to whole units. A release recenters on a child if one is set; otherwise
    /// it restricts within bounds and reports the drag as finished. Controller input is ignored.
    /// </summary>
    public void Press(bool pressed)
    {
        if (UICamera.currentScheme == UICamera.ControlScheme.Controller) return;

        if (smoothDragStart && pressed)
        {
            // With smoothDragStart, the drag start waits for the first Drag call, which records
            // how far the touch has already moved.
            mDragStarted = false;
            mDragStartOffset = Vector2.zero;
        }

        if (enabled && NGUITools.GetActive(gameObject))
        {
            // -10 means no touch owns the drag; Drag claims the next touch ID it sees.
            if (!pressed && mDragID == UICamera.currentTouchID)
                mDragID = -10;

            mCalculatedBounds = false;
            mShouldMove = shouldMove;
            // Content that fits inside the panel cannot move, so the press is dropped before
            // mPressed is set.
            if (!mShouldMove) return;
            mPressed = pressed;
            if (pressed)
            {
                // Remove all momentum on press
                mMomentum = Vector3.zero;
                mScroll = 0f;

                // Disable the spring movement
                DisableSpring();

                // Remember the hit position
                mLastPos = UICamera.lastWorldPosition;

                // Create the plane to drag along
                mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);

                // Ensure that we're working with whole numbers, keeping everything pixel-perfect
                Vector2 co = mPanel.clipOffset;
                co.x = Mathf.Round(co.x);
                co.y = Mathf.Round(co.y);
                mPanel.clipOffset = co;

                Vector3 v = mTrans.localPosition;
                v.x = Mathf.Round(v.x);
                v.y = Mathf.Round(v.y);
                mTrans.localPosition = v;

                if (!smoothDragStart)
                {
                    mDragStarted = true;
                    mDragStartOffset = Vector2.zero;
                    if (onDragStarted != null) onDragStarted();
                }
            }
            else if (centerOnChild)
            {
                centerOnChild.Recenter();
            }
            else
            {
                if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
                    RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);

                if (mDragStarted && onDragFinished != null)
                    onDragFinished();

                if (!mShouldMove && onStoppedMoving != null)
                    onStoppedMoving();
            }
        }
    }

    public void Drag()
    {
        if (UICamera.currentScheme == UICamera.ControlScheme.Controller) return;

        if (enabled && NGUITools.GetActive(gameObject) && mShouldMove)
        {
            if (mDragID == -10) mDragID = UICamera.currentTouchID;
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            // Prevents the drag "jump".
            if (smoothDragStart && !mDragStarted)
            {
                mDragStarted = true;
                // totalDelta is the distance already covered when dragging begins; subtracting it
                // from later touch positions keeps the content from jumping by that amount.
                mDragStartOffset = UICamera.currentTouch.totalDelta;
                if (onDragStarted != null) onDragStarted();
            }

            Ray ray = smoothDragStart
                ? UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos - mDragStartOffset)
                : UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);

            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                if (offset.x != 0f || offset.y != 0f || offset.z != 0f)
                {
                    // The offset is masked in local space so the allowed axes follow the view's
                    // orientation, then turned back to world space for MoveAbsolute.
                    offset = mTrans.InverseTransformDirection(offset);

                    if (movement == Movement.Horizontal)
                    {
                        offset.y = 0f;
                        offset.z = 0f;
                    }
                    else if (movement == Movement.Vertical)
                    {
                        offset.x = 0f;
                        offset.z = 0f;
                    }
                    else if (movement == Movement.Unrestricted)
                    {
                        offset.z = 0f;
                    }
                    else
                    {
                        offset.Scale(customMovement);
                    }

                    offset = mTrans.TransformDirection(offset);
                }

                // Adjust the momentum
                if (dragEffect == DragEffect.None)
                    mMomentum = Vector3.zero;
                else
                    mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);

                // Move the scroll view
                if (iOSDragEmulation && dragEffect == DragEffect.MomentumAndSpring)
                {
                    Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);

                    // Past an edge by more than 1 unit, both the move and the momentum are halved
                    // to give resistance; a 20-unit drag then moves the content 10.
                    if (constraint.magnitude > 1f)
                    {
                        MoveAbsolute(offset * 0.5f);
                        mMomentum *= 0.5f;
                    }
                    else
                    {
                        MoveAbsolute(offset);
                    }
                }
                else
                {
                    MoveAbsolute(offset);
                }
                // Restrict the immediate movement
                if (restrictWithinPanel &&
                    mPanel.clipping != UIDrawCall.Clipping.None &&
                    dragEffect != DragEffect.MomentumAndSpring)
                    RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
            }
        }
    }
}

/*
 * Slides a row of menu items from local position zero out to evenly spaced cells along listDir,
 * and back again, using TweenPosition components. Initialize must run before Play: it gives every
 * item a tween with its target cell and hooks the last item's finish. PlayOpen and PlayClose then
 * run every tween forward or in reverse and record isOpen, which OnFinishTween reports through
 * onFinish. PlayTweenMenu does the wiring, setup and play in one call on any GameObject.
 */
using System;
using UnityEngine;

public class UITweenMenuGx : MonoBehaviour
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right,
    }

    [SerializeField]
    private GameObject[] itemList;
    [SerializeField]
    private int cellWidth;
    [SerializeField]
    private int cellHeight;
    [SerializeField]
    private float duration = 0.1f;
    [SerializeField]
    private Direction listDir;
    public Action<bool> onFinish;

    private bool isOpen = false;

    /// <summary>
    /// Items that lack a TweenPosition get one added, so after this loop every item has a tween
    /// that Play can find; bSpace is passed on to decide whether the first item leaves an empty
    /// cell.
    /// </summary>
    public void Initialize(bool bSpace = true)
    {
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Length; ++i)
            {
                TweenPosition tween = itemList[i].GetComponent<TweenPosition>();
                if(tween == null)
                {
                    tween = itemList[i].AddComponent<TweenPosition>();
                }

                if (tween != null)
                {
                    SetTweenPosition(tween, i, bSpace);
                }
            }

            // Every tween shares the same duration, so the last item's finish marks the end of the
            // whole move; only that one tween reports back.
            if(0 < itemList.Length)
            {
                TweenPosition tween = itemList[itemList.Length - 1].GetComponent<TweenPosition>();
                if(tween != null)
                {
                    tween.AddOnFinished(OnFinishTween);
                }
            }
        }
    }

    /// <summary>
    /// Puts each item straight at its open cell, offset from this object's own localPosition,
    /// always leaving one empty cell before the first item (i + 1), without playing any tween.
    /// </summary>
    public void SetOpenStart()
    {
        if (itemList == null)
            return;
        for(int i = 0; i < itemList.Length; ++i)
        {
            Vector3 cellPos = this.transform.localPosition;
            switch (listDir)
            {
                case Direction.Up:
                    cellPos.y += (cellHeight * (i + 1));
                    break;
                case Direction.Down:
                    cellPos.y -= (cellHeight * (i + 1));
                    break;
                case Direction.Left:
                    cellPos.x -= (cellWidth * (i + 1));
                    break;
                case Direction.Right:
                    cellPos.x += (cellWidth * (i + 1));
                    break;
            }
            itemList[i].transform.localPosition = cellPos;
        }
    }

    public void Play(bool bOpen)
    {
        if (bOpen)
            PlayOpen();
        else
            PlayClose();
    }

    public void PlayOpen()
    {
        isOpen = true;
        for (int i = 0; i < itemList.Length; ++i)
        {
            TweenPosition tween = itemList[i].GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.PlayForward();
            }
        }
    }

    public void PlayClose()
    {
        isOpen = false;
        for(int i = 0; i < itemList.Length; ++i)
        {
            TweenPosition tween = itemList[i].GetComponent<TweenPosition>();
            if (tween != null)
            {
                tween.PlayReverse();
            }
        }
    }

    /// <summary>
    /// With listDir Down, cellHeight 40 and bSpace true, item 0 gets to = (0, -40, 0) and item 1
    /// gets (0, -80, 0); with bSpace false, item 0 stays at zero and item 1 goes to (0, -40, 0).
    /// </summary>
    private void SetTweenPosition(TweenPosition tween, int idx, bool bSpace)
    {
        Vector3 cellPos = Vector3.zero;
        int targetIdx = idx;
        if (bSpace)
            ++targetIdx;

        switch (listDir)
        {
            case Direction.Up:
                cellPos.y += (cellHeight * targetIdx);
                break;
            case Direction.Down:
                cellPos.y -= (cellHeight * targetIdx);
                break;
            case Direction.Left:
                cellPos.x -= (cellWidth * targetIdx);
                break;
            case Direction.Right:
                cellPos.x += (cellWidth * targetIdx);
                break;
        }
        tween.from = Vector3.zero;
        tween.to = cellPos;
        tween.duration = duration;
    }

    /// <summary>
    /// The flag is read when the last tween ends, so it reflects the most recent PlayOpen or
    /// PlayClose.
    /// </summary>
    void OnFinishTween()
    {
        if (onFinish != null)
        {
            onFinish(isOpen);
        }
    }

    /// <summary>
    /// Reuses an existing UITweenMenuGx on go or adds one, then replaces its item list and callback
    /// before initialising and playing.
    /// </summary>
    public static void PlayTweenMenu(GameObject go, GameObject[] list, bool bOpen, bool bSpace = true,  Action<bool> onFinish = null)
    {
        if (go == null || list == null)
            return;

        UITweenMenuGx tweenMenu = go.GetComponent<UITweenMenuGx>();
        if (tweenMenu == null)
        {
            tweenMenu = go.AddComponent<UITweenMenuGx>();
        }
        if (tweenMenu != null)
        {
            tweenMenu.itemList = list;
            tweenMenu.onFinish = onFinish;
            tweenMenu.Initialize(bSpace);
            tweenMenu.Play(bOpen);
        }
    }

}

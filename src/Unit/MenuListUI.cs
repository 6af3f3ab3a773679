/*
 * Builds a pop-out menu on an NGUI panel. A clickable list widget is the target, and pooled item
 * objects slide out from it in one direction, then slide back on a second click or on a mouse
 * release outside the menu. Awake creates the widget and the delegates. Apply, called from Start,
 * creates the pool, fills the items and hides them. Opening plays each item's TweenPosition
 * forward and closing plays it in reverse. Only the last item's finish callback is used, and it
 * alternates between the forward and reverse handlers, so isOpened, isPlaying and the finish lists
 * change once per open or close.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Unit
{
    [RequireComponent(typeof(UIPanel))]
    public class MenuListUI : UIBase
    { 
        public enum SoundType
        {
            None,
            OK,
            MenuSelect
        }

        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }

        #region INSPECTOR
        /// <summary>
        /// Template for every pooled menu item.
        /// </summary>
        public GameObject prefab;
        public GameObject parent;
        /// <summary>
        /// Number of items Refresh takes from the pool.
        /// </summary>
        public int count;
        public Direction listDir;

        /// <summary>
        /// Distance added per item along listDir; item i ends up (i + 1) cells from the start
        /// point.
        /// </summary>
        public int cellWidth = 200;
        public int cellHeight = 200;
        /// <summary>
        /// All items share this duration, so items further out travel faster.
        /// </summary>
        public float duration = 0.1f;

        /// <summary>
        /// Size of the clickable list widget, and so of the collider added to it.
        /// </summary>
        public int itemWidth = 100;
        public int itemHeight = 100;

        public SoundType soundType;
        #endregion

        #region FILED
        private GameObjectPool goPool;
        private UIWidget wgList;
        private UIWidget wgBack;
        /// <summary>
        /// Items currently taken from the pool, in order; the index sets each item's offset.
        /// </summary>
        private BetterList<GameObject> mList;

        private EventDelegate onClickMenu;
        private EventDelegate onClickSound;
        private EventDelegate onCloseMenu;
        /// <summary>
        /// Forward and reverse handlers are swapped on the last item's tween so that one finish
        /// callback serves both directions.
        /// </summary>
        private EventDelegate forwardEvent;
        private EventDelegate reverseEvent;

        public List<EventDelegate> onOpenStart = new List<EventDelegate>();
        public List<EventDelegate> onOpenFinish = new List<EventDelegate>();
        public List<EventDelegate> onCloseStart = new List<EventDelegate>();
        public List<EventDelegate> onCloseFinish = new List<EventDelegate>();
        #endregion

        #region PROPERTY
        GameObject goList {
            get { return wgList.gameObject; }
        }
        GameObject goBack {
            get { return wgBack.gameObject; }
        }
        public bool isOpened {
            get; private set;
        }
        public bool isPlaying {
            get; private set;
        }
        /// <summary>
        /// Lets Apply run Awake early when it is called before Unity has awakened the component.
        /// </summary>
        bool isInit {
            get; set;
        }
        #endregion

        #region UNITY
        void Awake()
        {
            // Apply may already have called Awake, and without this guard a second widget would be
            // added.
            if (isInit == true)
                return;

            mList = new BetterList<GameObject>();

            forwardEvent = new EventDelegate(OnFinishForward);
            reverseEvent = new EventDelegate(OnFinishReverse);
            onClickMenu = new EventDelegate(OnClickMenu);
            onClickSound = new EventDelegate(OnClickSound);
            onCloseMenu = new EventDelegate(OnCloseMenu);

            // Items are added as children of this widget, so their tween positions are relative to
            // it.
            wgList = NGUITools.AddChild<UIWidget>(gameObject);
            wgList.name = "_GoList_";
            wgList.depth = 1;

            wgList.width = itemWidth;
            wgList.height = itemHeight;

            // NGUI needs a collider for the click events; SetEnable toggles it.
            NGUITools.AddWidgetCollider(goList);
            UIEventTrigger eventTrigger = goList.AddComponent<UIEventTrigger>();
            // Both handlers sit on the same trigger, so each click toggles the menu and plays the
            // chosen sound.
            eventTrigger.onClick.Add(onClickMenu);
            eventTrigger.onClick.Add(onClickSound);

            isInit = true;
        }

        void Start()
        {
            Apply();
        }

        void Update()
        {
            if (isOpened == false)
                return; 

            // While open, any left-button release closes the menu unless the pointer is over part
            // of this menu. Clicks on the widget itself are left to its own toggle handler.
            if (Input.GetMouseButtonUp(0) == true)
            {
                if (UICamera.isOverUI == false || 
                    IsClick(UICamera.hoveredObject) == false)
                {
                    OnCloseMenu();
                }
            }
        }

        void OnDestroy()
        {
            Clear();
        }
        #endregion

        #region OVERRIDE
        public override void Clear()
        {
            // Items go back to the pool before the pool reference is dropped.
            ClearItem();

            goPool = null;
            mList = null;
            wgList = null;
            wgBack = null;
            onClickMenu = null;
            onCloseMenu = null;
            forwardEvent = null;
            reverseEvent = null;
        }
        #endregion

        #region FUNC
        public GameObject Get(int idx)
        {
            // Indices at or above the current item count give null.
            return idx < mList.size ? mList[idx] : null;
        }

        public T Get<T>(int idx) where T : MonoBehaviour
        {
            return idx < mList.size ? mList[idx].GetComponent<T>() : null;
        }

        /// <summary>
        /// Rebuilds the items and resets to the closed state with every item hidden.
        /// </summary>
        public void Apply()
        {
            if (isInit == false)
            {
                Awake();
            }

            if (goPool == null)
            {
                // The pool is created only once and reused by later Apply calls.
                goPool = GameObjectPool.MakeComponent(gameObject, prefab, count, 1);
            }

            Refresh();

            isOpened = false;
            isPlaying = false;

            for (int i = 0; i < mList.size; ++i)
            {
                mList[i].SetActive(false);
            }
        }

        public void Refresh()
        { 
            // All previous items are released before count new ones are taken, so mList holds
            // exactly count entries whenever the pool supplies them.
            ClearItem();

            for (int i = 0; i < count; ++i)
            {
                AddItem();
            } 
        }

        public void SetEnable(bool bEnable)
        {
            // Reads the collider that AddWidgetCollider attached in Awake; disabling it stops
            // clicks on the list widget.
            BoxCollider col = goList.GetComponent<BoxCollider>();
            col.enabled = bEnable;
        }
        #endregion
         
        #region PRIVATE
        private GameObject AddItem()
        {
            // Returns null until Apply has created the pool.
            if (goPool == null || goList == null)
                return null;

            GameObject goItem = goPool.AddChild(goList);
            if (goItem == null)
                return null;

            // Items start at the widget origin, which matches the tween's from value of zero.
            goItem.transform.localPosition = Vector3.zero;

            TweenPosition tween = goItem.GetComponent<TweenPosition>();
            // A tween is added when missing so that OnOpenMenu can animate every item.
            if (tween == null)
                goItem.AddComponent<TweenPosition>();

            mList.Add(goItem);

            return goItem;
        }

        public void ClearItem()
        {
            if (goPool != null)
            {
                // Asks the pool to remove the items held under the list widget.
                goPool.Remove(goList);
            }

            if (mList != null)
            {
                mList.Clear();
            }
        }

        private bool IsClick(GameObject hoveredObject)
        {
            // Anything in this component's hierarchy counts as part of the menu, including the
            // list widget and its items.
            if (hoveredObject != null && hoveredObject.transform.IsChildOf(transform))
                return true;

            for (int i = 0; i < mList.size; ++i)
            {
                if (hoveredObject == mList[i])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each click on the list widget switches between opening and closing.
        /// </summary>
        private void OnClickMenu()
        {
            if (isOpened == false)
            {
                OnOpenMenu();
            }
            else
            {
                OnCloseMenu();
            }
        }

        private void OnClickSound()
        {
            switch (soundType)
            {
                case SoundType.OK:
                AppSound.PlayUISound(UIEffectSound.Ok);
                    break;
                case SoundType.MenuSelect:
                AppSound.PlayUISound(UIEffectSound.MenuSelect);
                    break;
                default:
                    break;
            }
        }

        public void OnOpenMenu()
        {
            // isPlaying stays true until OnFinishForward runs.
            isPlaying = true;

            for (int i = 0; i < mList.size; ++i)
            {
                mList[i].SetActive(true);

                TweenPosition tween = mList[i].GetComponent<TweenPosition>();
                if (tween != null)
                {
                    // Targets are recomputed on every open, so changes to parent, listDir or cell
                    // size take effect. Only the last item gets the finish callback, so the
                    // open-finish steps run once.
                    SetTweenPosition(tween, i, (i == (mList.size - 1)) ? forwardEvent : null);

                    tween.PlayForward();
                }
            }

            // onOpenStart listeners run after the tweens have started.
            EventDelegate.Execute(onOpenStart);
        }

        public void OnCloseMenu()
        {
            isPlaying = true;

            for (int i = 0; i < mList.size; ++i)
            {
                TweenPosition tween = mList[i].GetComponent<TweenPosition>();
                if (tween != null)
                {
                    // Reversing sends each item back to the widget origin; the reverse handler
                    // attached in OnFinishForward ends the close.
                    tween.PlayReverse();
                }
            }

            EventDelegate.Execute(onCloseStart);
        }

        /// <summary>
        /// Example: with listDir Down, cellHeight 200, idx 2 and parent at (0, 50, 0), vStart.y =
        /// 50 - 200 * 3 = -550, so the item moves from (0, 0, 0) to (0, -550, 0).
        /// </summary>
        private void SetTweenPosition(TweenPosition tween, int idx, EventDelegate onFinish)
        {
            // Offsets are measured from the parent's local position, or from the origin when no
            // parent is set.
            Vector3 vStart = parent != null ? parent.transform.localPosition : Vector3.zero;

            switch (listDir)
            {
                case Direction.Up:
                vStart.y += (cellHeight * (idx + 1));
                    break;
                case Direction.Down:
                vStart.y -= (cellHeight * (idx + 1));
                    break;
                case Direction.Left:
                vStart.x -= (cellWidth * (idx + 1));
                    break;
                case Direction.Right:
                vStart.x += (cellWidth * (idx + 1));
                    break;
                default:
                    break;
            }

            tween.from = Vector3.zero;
            tween.to = vStart;
            tween.duration = duration;

            if (onFinish != null)
            {
                tween.AddOnFinished(onFinish);
            }
        }

        private void OnFinishForward()
        {
            // Runs when the last item's forward tween finishes, and swaps in the reverse handler
            // so that the next finish ends a close.
            TweenPosition tween = mList[mList.size - 1].GetComponent<TweenPosition>();
            tween.RemoveOnFinished(forwardEvent);
            tween.AddOnFinished(reverseEvent);

            EventDelegate.Execute(onOpenFinish);

            // The flags change after the callbacks, so onOpenFinish listeners still see isOpened
            // as false.
            isOpened = true;
            isPlaying = false;
        }

        private void OnFinishReverse()
        {
            TweenPosition tween = mList[mList.size - 1].GetComponent<TweenPosition>();
            tween.RemoveOnFinished(reverseEvent);
            tween.AddOnFinished(forwardEvent);

            for (int i = 0; i < mList.size; ++i)
            {
                // Items are hidden only after the closing tween has completed.
                mList[i].SetActive(false);
            }

            EventDelegate.Execute(onCloseFinish);

            // onCloseFinish listeners still see isOpened as true, because the flags change after
            // them.
            isOpened = false;
            isPlaying = false;
        }
        #endregion
    } 
}

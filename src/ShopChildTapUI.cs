/*
 * A category tab button that ignores clicks on the current category; otherwise it plays a sound,
 * records the category in the shared static and notifies listeners.
 */
using UnityEngine;

public class ShopChildTapUI : MonoBehaviour
{
    [SerializeField]
    int category = -1;
    public dgOnUIEventArg1 onClickBtn;
    public static int currCategory = -1;

    public void OnClickBtn()
    {
        if (currCategory == category)
            return;

        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        currCategory = category;
        if (onClickBtn != null)
            onClickBtn(category);
    }
}

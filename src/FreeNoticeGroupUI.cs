/*
 * Turns one of two free-offer notice sprites on or off; FREE_NORMAL picks index 0 and FREE_SPECIAL
 * picks index 1 of the notice array.
 */
using UnityEngine;



public class FreeNoticeGroupUI : MonoBehaviour
{
    public const int FREE_NORMAL = 0;
    public const int FREE_SPECIAL = 1;
    public const int FREE_MAX = 2;

    [SerializeField]
    UISprite[] notice;

    public void Active_Notice(int type, bool active)
    {
        // Both sprites must be assigned; any other type, FREE_MAX included, is ignored.
        if(notice == null || notice.Length < 2)
        {
            return;
        }

        switch(type)
        {
            case FREE_NORMAL:
            case FREE_SPECIAL:
                UIUtil.SetActive(notice[type], active);
                break;
        }
    }
}

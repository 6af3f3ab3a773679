/*
 * Fills a summary panel: the overall text goes into its own label and into description string
 * 936518, beside two fixed strings set by id.
 */
using UnityEngine;

public class ElementShopOverall : MonoBehaviour
{
    [SerializeField]
    UILabel label_continued;

    [SerializeField]
    UILabel label_desc;

    [SerializeField]
    UILabel label_overall;

    [SerializeField]
    UILabel label_question;

    public void ApplyElementShop(string overall)
    {
        UIUtil.SetLabel(label_overall, overall);

        UIUtil.SetLabel(label_continued, 936519);

        UIUtil.SetLabel(label_desc, Manage.Utility.GetStringFormat(936518, overall)); 

        UIUtil.SetLabel(label_question, 936520);
    }
}

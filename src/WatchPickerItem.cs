/*
 * One pitch marker: Apply places it at a world point, mirrors it for the batter view, numbers it
 * by ball count, styles it as last or not and replays its animation. The stored local position
 * lets Switch mirror it again when the view side changes.
 */
using Match;
using UILib;
using UnityEngine;

public class WatchPickerItem : UIBase
{
    [SerializeField] private UISprite sprite_Picker;
    [SerializeField] private UILabel label_PickerNum;
    [SerializeField] private GameObject eff_Group;
    [SerializeField] private Animation ani;
    private Vector3 localPos;
    private int prvBall;

    public override void Init()
    {
        base.Init();
    }

    public void Apply(Vector3 pos, int ballCount, bool isLast, bool isPitcher)
    {
        pos.z = 0.0f;

        gameObject.transform.position = pos;
        if(!isPitcher)
        {
            localPos = gameObject.transform.localPosition;
            localPos = new Vector3(-localPos.x, localPos.y, 0.0f);
            gameObject.transform.localPosition = localPos;
        }
        else
        {
            localPos = gameObject.transform.localPosition;
        }

        UIUtil.SetLabel(label_PickerNum, ballCount);

        SetSprite(isLast);

        // Depth rises with ball count so newer markers draw over older ones: ball 3 gets sprite 31
        // and label 32, and ball 4 gets 41 and 42.
        label_PickerNum.depth = ballCount * 10 + 2;
        sprite_Picker.depth = ballCount * 10 + 1;

        ani.Rewind();
        ani.Play();
    }

    public void SetSprite(bool isLast)
    {
        UIUtil.SetSprite(sprite_Picker, isLast ? "PITCH_IMG_003" : "PITCH_IMG_002");

        UIUtil.SetColor(label_PickerNum, ContentsColorTBL.GetColor(isLast ? 7 : 1));
        UIUtil.SetActive(eff_Group, isLast);
    }

    public void Switch()
    {
        localPos = new Vector3(-localPos.x, localPos.y, 0.0f);
        gameObject.transform.localPosition = localPos;
    }
}

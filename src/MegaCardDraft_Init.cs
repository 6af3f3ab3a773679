/*
 * Plays the draft cards one at a time. Apply shows the card at idx with its price and a highlight
 * for good cards, then Update waits for the add animation to stop, and OnResult shows the tap
 * prompt and the remaining count. Each tap on next waits a tenth of a second before the following
 * card appears, and a tap after the last card fires onPlayEnd. Clear resets idx, so a later Apply
 * starts again from the first card.
 */
using UnityEngine;

//카드 드래프트 시 카드 초기 오픈 연출
public class MegaCardDraft_Init : UIBase
{
    [SerializeField] GameObject goOpening;
    [SerializeField] GameObject goResult; //카드 선택 후 연출
    [SerializeField] GameObject goEffectGood; //초록색 들어오는거
    [SerializeField] Animation anim_Add;
    [SerializeField] GameObject goCardRoot;
    [SerializeField] GameObject goCard_Prefeb; //카드 프리팹

    [SerializeField] UILabel label_Price;
    [SerializeField] UILabel label_Count;
    [SerializeField] UILabel label_Click;
    [SerializeField] UISprite sprite_Click;

    public dgOnUIEvent onPlayEnd;

    DualCardItem uiCardItem;
    DraftAgentInfo info;
    int idx;
    bool isCheckAnim; //기본, 선택 후 기본으로 돌아가는 툴이 해상도에 따라서 대기 시간이 부족해서 만든 변수

    public override void Init()
    {
        base.Init();

        idx = 0;
        isCheckAnim = false;
        UIUtil.SetActive(goOpening, false);
        UIUtil.SetActive(goResult, false);
        UIUtil.SetActive(goCardRoot, false);
        UIUtil.SetActive(label_Count, false);
        UIUtil.SetActive(sprite_Click, false);
    }

    public override void Clear()
    {
        idx = 0;
        isCheckAnim = false;
        UIUtil.SetActive(this, false);
        UIUtil.SetActive(goCardRoot, false);

        base.Clear();
    }

    public void Apply(DraftAgentInfo i)
    {
        info = i;

        UIUtil.SetActive(this, true);
        UIUtil.SetActive(label_Count, false);
        UIUtil.SetActive(sprite_Click, false);
        UIUtil.SetActive(goOpening, false);
        UIUtil.SetActive(goResult, false);

        ApplyInit();
    }

    void ApplyInit()
    {
        UIUtil.SetActive(goCardRoot , true);

        PlayerBase pb = info.agentCards[idx];
        uiCardItem = UIUtil.GetPrefab<DualCardItem>(
            goCardRoot, goCard_Prefeb, false);

        if (uiCardItem != null)
        {
            uiCardItem.Apply(pb);
            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(pb.price));
            UIUtil.SetActive(goOpening, true);
            UIUtil.SetActive(goResult, false);

            UIUtil.SetActive(goEffectGood, pb.isGoodCard);            

            // This is set only when the card prefab was created; without it, the result step never
            // follows.
            isCheckAnim = true;
        }
    }

    void Update()
    {
        if( (null != anim_Add) && isCheckAnim && !anim_Add.isPlaying)
        {
            OnResult();
        }
    }

    void OnResult()
    {
        UIUtil.SetActive(goResult, true);
        UIUtil.SetActive(label_Count, true);
        UIUtil.SetActive(sprite_Click, true);

        bool bGood = false;
        bool bEnd = true;
        // Looks one card ahead to pick the prompt colour: 28 if the next card is good, 27 if it is
        // not, and 3 when none remain.
        if (idx + 1 < info.agentCards.Count)
        {
            PlayerBase pb = info.agentCards[idx + 1];
            bGood = pb.isGoodCard;
            bEnd = false;
        }

        idx++;

        isCheckAnim = false;

        if (!bEnd)
            UIUtil.SetColor(sprite_Click, ContentsColorTBL.GetColor(bGood ? 28 : 27));
        else
            UIUtil.SetColor(sprite_Click, ContentsColorTBL.GetColor(3));
        // Example with 5 cards: after the first reveal idx is 1 and the label reads 4. After the
        // fifth it reads 0, and the next tap ends the reveal.
        UIUtil.SetLabel(label_Count, (info.agentCards.Count - idx).ToString());
        UIUtil.SetLabel(label_Click, 925626);
    }

    public void OnClickNext()
    {
        if (idx >= info.agentCards.Count && onPlayEnd != null)
        {
            onPlayEnd();
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Get_Player2);
        UIUtil.SetActive(goOpening, false);
        UIUtil.SetActive(goResult, false);

        // Invoke finds the method by name, so this string must stay equal to ApplyInit.
        Invoke("ApplyInit", 0.1f);
    }
}

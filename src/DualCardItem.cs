/*
 * Pairs a front and a back card face under one item and flips between them. Apply stores the
 * player, creates each face from its prefab on first use, fills both, shows the front, hides the
 * back and disables both faces' BoxColliders. Condition, overall, limit break and selection are
 * forwarded to every face that exists, while texture colour goes to the front only. A click calls
 * the registered index callback if there is one; otherwise it swaps the visible face through
 * OnActive.
 */
using UnityEngine;

public class DualCardItem : PlayerCardUI
{
    /// <summary>
    /// Index given to onClickCard, set together with the callback by ApplyClickEvent.
    /// </summary>
    private int idx;
    private System.Action<int> onClickCard = null;

    private PlayerCardUI frontCard;
    private PlayerCardUI backCard;

    /// <summary>
    /// False until the front face has been created.
    /// </summary>
    public bool isFront { get { return null != frontCard ? frontCard.isActive : false; } }

    public override void Apply(PlayerBase player = null)
    {
        // The player is stored here directly, not through base.Apply.
        playerBase = player;

        if (null == frontCard)
        {
            frontCard = UIUtil.GetPrefab<FrontCardItem>(gameObject
                                                        , new UIResc("PlayerCard/FrontCard"));
        }

        if (null != frontCard)
        {
            frontCard.Apply(player);
            // Right after Apply the front is visible and the back hidden, so isFront becomes true.
            frontCard.SetActive(true);
            // Each face's own BoxCollider is turned off, so the faces do not take input
            // themselves.
            SetEnbale(ref frontCard, false);
        }


        if (null == backCard)
        {
            backCard = UIUtil.GetPrefab<BackCardItem>(gameObject
                                                        , new UIResc("PlayerCard/BackCard"));
        }

        if (null != backCard)
        {
            backCard.Apply(player);
            backCard.SetActive(false);
            SetEnbale(ref backCard, false);
        }
    }

    public override void Apply(Match.Player player=null)
    {
        playerBase = player.playerBase;

        if (null == frontCard)
        {
            frontCard = UIUtil.GetPrefab<FrontCardItem>(gameObject
                                                        , new UIResc("PlayerCard/FrontCard"));
        }

        if (null != frontCard)
        {
            frontCard.Apply(player);
            frontCard.SetActive(true);
            SetEnbale(ref frontCard, false);
        }


        if (null == backCard)
        {
            backCard = UIUtil.GetPrefab<BackCardItem>(gameObject
                                                        , new UIResc("PlayerCard/BackCard"));
        }

        if (null != backCard)
        {
            backCard.Apply(player);
            backCard.SetActive(false);
            SetEnbale(ref backCard, false);
        }
    }

    public override void SetTextureColor(Color inputColor)
    {
        // Only the front face gets the texture colour.
        frontCard.SetTextureColor(inputColor);
    }

    public override void SetConditionActive(bool isActive)
    {
        if (null != frontCard)
        {
            frontCard.SetConditionActive(isActive);
        }

        if (null != backCard)
        {
            backCard.SetConditionActive(isActive);
        }
    }

    public override void SetOverall(int overall)
    {
        if (null != frontCard)
        {
            frontCard.SetOverall(overall);
        }

        if (null != backCard)
        {
            backCard.SetOverall(overall);
        }
    }

    public override void SetLimitBreak()
    {
        if (null != frontCard)
        {
            frontCard.SetLimitBreak();
        }

        if (null != backCard)
        {
            backCard.SetLimitBreak();
        }
    }

    public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
        // Both faces get the same state and type, so the highlight stays in step after a flip.
        if (null != frontCard)
        {
            frontCard.SetSelected(isActive, type);
        }

        if (null != backCard)
        {
            // The type is passed on, so both faces use the same selection style.
            backCard.SetSelected(isActive, type);
        }
    }

    public void ApplyClickEvent(System.Action<int> _onclick, int _idx)
    {
        idx = _idx;
        // Registering a callback replaces flipping: from then on OnCardClick reports idx and no
        // longer calls OnSwitch.
        onClickCard = _onclick;
    }

    public void OnCardClick()
    {
        if (null != onClickCard) { onClickCard(idx); }
        else { OnSwitch(); }
    }

    public void OnSwitch()
    {
        // Each face gets the inverse of its current isActive. Example: front shown and back hidden
        // become front hidden and back shown via OnActive, which on BackCardItem also replays the
        // limit-break display.
        bool bActive = true;
        if (null != frontCard)
        {
            frontCard.OnActive(frontCard.isActive ? !bActive : bActive);
        }

        if (null != backCard)
        {
            backCard.OnActive(backCard.isActive ? !bActive : bActive);
        }
    }

    private void SetEnbale(ref PlayerCardUI cardUI, bool bEnable)
    {
        // The ref parameter is never reassigned; a face without a BoxCollider is left as it is.
        BoxCollider cardUIBoxCollider = cardUI.GetComponent<BoxCollider>();
        if(null != cardUIBoxCollider)
        {
            cardUIBoxCollider.enabled = bEnable;
        }
    }
}

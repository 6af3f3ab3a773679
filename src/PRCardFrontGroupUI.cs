/*
 * Shows one player card face built from an id, enchant and break value, plus two effect objects.
 * Each SetCardFrontInfo hides the effects, and ActiveCardEffect turns them on. The popup calls
 * SetCardFrontInfo when it fills its content and ActiveCardEffect when its confirm animation
 * starts.
 */
using UnityEngine;
using Manage;

public class PRCardFrontGroupUI : UIBase
{
    #region property references
    [SerializeField] GameObject         go_CardDummy;                   // 카드 더미 오브젝트.
    [SerializeField] GameObject         prefab_FrontCard;               // 카드 프리팹.
    [SerializeField] GameObject         go_EffectBody;                  // 카드 이펙트.
    [SerializeField] GameObject         go_EffectBG;                    // 카드 이펙트.
    #endregion

    #region system & instance methods
    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        return true;
    }
    #endregion

    #region method functions
    public void SetCardFrontInfo(int playerUID, int enchant, byte breakValue)
    {
        // Always builds a new card and never looks up an existing one. On failure it warns, pauses
        // the editor and returns before the effects are touched.
        PlayerBase playerInfo = PlayerFactory.BuildNewCard(playerUID, enchant, breakValue, 0);
        if (playerInfo == null) 
        {
            Debug.LogWarning("!---PLAYERBASE NULL---!");
            Debug.Break(); 
            return;
        }

        PlayerCardUI playerCard = UIUtil.GetPrefab<PlayerCardUI>(this.go_CardDummy, this.prefab_FrontCard);
        if (null != playerCard) { UIUtil.SetActive(playerCard, true); playerCard.Apply(playerInfo); }

        UIUtil.SetActive(this.go_EffectBody, false);
        UIUtil.SetActive(this.go_EffectBG, false);
    }

    public void ActiveCardEffect()
    {
        UIUtil.SetActive(this.go_EffectBody, true);
        UIUtil.SetActive(this.go_EffectBG, true);
    }
    #endregion
}

/*
 * Fills the flat result panel for a player awaken attempt from one Net.PlayerAwakenResultInfo.
 * Apply rejects a null or invalid result. It then passes the same result to the stat comparison,
 * the overall-rating block and the ability block, and shows the success root only when the attempt
 * succeeded. Init only sets fixed captions and starting colors on the nested panels, so it belongs
 * before Apply. The close button is not handled here but forwarded to the onClickClose delegate
 * assigned by the owning UI.
 */
using System;
using UnityEngine;

public class EffectPlayerAwaken2D : UIBase
{
    /// <summary>
    /// Invoked by OnClickClose; while it is null a click does nothing.
    /// </summary>
    public Action onClickClose;

    [SerializeField]
    private GameObject rootSuccessAwaken;

    [SerializeField]
    private OverallInfo uiOverallInfo;

    [SerializeField]
    private AbilityGroupUI uiAbilityGroup;

    [SerializeField]
    private Unit.PlayerStatUI uiPrevStat;

    [SerializeField]
    private Unit.PlayerStatUI uiCurrStat;

    /// <summary>
    /// Sets captions and default colors that do not depend on any result, so it can run on each
    /// opening before Apply.
    /// </summary>
    public void Init()
    {
        if (uiOverallInfo != null)
            uiOverallInfo.Init();

        if (uiAbilityGroup != null)
            uiAbilityGroup.Init();
    }

    public void Apply(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (awakenResult == null || awakenResult.isValid == false)
            return;

        // Coloring of the current stat values runs after the rows have been typed and filled by
        // SetPlayerStat.
        SetPlayerStat(awakenResult);
        SetOverallInfo(awakenResult);
        SetAbilityGroup(awakenResult);
        SetCurrStatColor(awakenResult);
        // Shown on success and hidden on failure, so a reused panel does not keep the state of an
        // earlier result.
        UIUtil.SetActive(rootSuccessAwaken, awakenResult.isSuccess);
    }

    /// <summary>
    /// Colors every current-value label the same way: success color when the awaken succeeded,
    /// decline color otherwise, whether or not that particular stat changed.
    /// </summary>
    private void SetCurrStatColor(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (null != uiCurrStat &&
            uiCurrStat.stats != null)
        {
            foreach (var stat in uiCurrStat.stats)
            {
                var color = awakenResult.isSuccess ? ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText) : ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText);
                UIUtil.SetColor(stat.label_StatValue, color);
            }
        }
    }

    public void OnClickClose()
    {
        if (onClickClose != null)
            onClickClose();
    }

    /// <summary>
    /// Lays out seven rows in a fixed order, pitching stats for pitchers and batting stats
    /// otherwise. Each row gets the same slot index in both panels so previous and current values
    /// line up; e.g., a batter gets B_LContact at slot 0 and B_Speed at slot 6. Values are applied
    /// only after every slot has its type.
    /// </summary>
    private void SetPlayerStat(Net.PlayerAwakenResultInfo awakenResult)
    {
        // Post-incremented on each call, so the first row is slot 0 and the last is slot 6.
        int i = 0;
        if (awakenResult.isPitcher)
        {
            SetStatType(i++, UnitEnum.PlayerStat.P_Control);
            SetStatType(i++, UnitEnum.PlayerStat.P_Movement);
            SetStatType(i++, UnitEnum.PlayerStat.P_Power);
            SetStatType(i++, UnitEnum.PlayerStat.P_Speed);
            SetStatType(i++, UnitEnum.PlayerStat.P_Stamina);
            SetStatType(i++, UnitEnum.PlayerStat.P_Spirits);
            SetStatType(i++, UnitEnum.PlayerStat.P_Recovery);
        }
        else
        {
            SetStatType(i++, UnitEnum.PlayerStat.B_LContact);
            SetStatType(i++, UnitEnum.PlayerStat.B_RContact);
            SetStatType(i++, UnitEnum.PlayerStat.B_Power);
            SetStatType(i++, UnitEnum.PlayerStat.B_Eye);
            SetStatType(i++, UnitEnum.PlayerStat.B_Throw);
            SetStatType(i++, UnitEnum.PlayerStat.B_Defense);
            SetStatType(i++, UnitEnum.PlayerStat.B_Speed);
        }

        // The previous panel shows stats before the attempt, the current panel shows stats after
        // it.
        if (null != uiPrevStat)
            uiPrevStat.Apply(awakenResult.prevBase);

        if (null != uiCurrStat)
            uiCurrStat.Apply(awakenResult.currBase);
    }

    /// <summary>
    /// Keeps both panels in step; a missing panel is skipped without affecting the other.
    /// </summary>
    private void SetStatType(int index, UnitEnum.PlayerStat type)
    {
        if (null != uiPrevStat)
            uiPrevStat.SetType(index, type);

        if (null != uiCurrStat)
            uiCurrStat.SetType(index, type);
    }

    private void SetOverallInfo(Net.PlayerAwakenResultInfo awakenResult)
    {
        if (uiOverallInfo != null)
            uiOverallInfo.Apply(awakenResult);
    }

    private void SetAbilityGroup(Net.PlayerAwakenResultInfo awakenResult)
    {
        if(uiAbilityGroup != null)
            uiAbilityGroup.Apply(awakenResult);
    }

    /// <summary>
    /// Overall-rating block: on success it shows the previous and new rating side by side, on
    /// failure only the rating after the attempt.
    /// </summary>
    [Serializable]
    public class OverallInfo
    {
        [SerializeField]
        private UILabel label_Desc;

        [SerializeField]
        private GameObject rootSuccessGroup;
        [SerializeField]
        private UILabel label_PrevOverall;
        [SerializeField]
        private UILabel label_CurrOverall;

        [SerializeField]
        private GameObject rootFailGroup;
        [SerializeField]
        private UILabel label_FailOverall;

        /// <summary>
        /// Starting colors: previous rating in the decline color, new rating in the success color;
        /// SetSuccessOverall later recolors the new rating per result.
        /// </summary>
        public void Init()
        {
            UIUtil.SetLabel(label_Desc, StringMsg.PlayerAwaken_Overall);
            UIUtil.SetColor(label_PrevOverall, ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
            UIUtil.SetColor(label_CurrOverall, ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText));
            UIUtil.SetColor(label_FailOverall, ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
        }

        public void Apply(Net.PlayerAwakenResultInfo awakenResult)
        {
            if (awakenResult == null || awakenResult.isValid == false)
                return;

            // Labels of both groups are filled regardless of outcome; only visibility decides
            // which group the player sees.
            SetActiveGroup(awakenResult);
            SetSuccessOverall(awakenResult);
            SetFailOverall(awakenResult);
        }

        private void SetActiveGroup(Net.PlayerAwakenResultInfo awakenResult)
        {
            UIUtil.SetActive(rootSuccessGroup, awakenResult.isSuccess);
            UIUtil.SetActive(rootFailGroup, !awakenResult.isSuccess);
        }

        private void SetSuccessOverall(Net.PlayerAwakenResultInfo awakenResult)
        {
            UIUtil.SetLabel(label_PrevOverall, awakenResult.prevBase.overall);
            UIUtil.SetLabel(label_CurrOverall, awakenResult.currBase.overall);
            // The new rating is colored by outcome even though its group is visible only on
            // success.
            var color = awakenResult.isSuccess ? ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText) : ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText);
            UIUtil.SetColor(label_CurrOverall, color);
        }

        /// <summary>
        /// A failed attempt shows the rating taken from currBase, the player after the attempt.
        /// </summary>
        private void SetFailOverall(Net.PlayerAwakenResultInfo awakenResult)
        {
            UIUtil.SetLabel(label_FailOverall, awakenResult.currBase.overall);
        }
    }

    /// <summary>
    /// Ability block driven by the enchant table entry of the player after awakening.
    /// </summary>
    [Serializable]
    public class AbilityGroupUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UILabel label_Desc;
        [SerializeField]
        private UILabel label_Ability;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, StringMsg.PlayerAwaken_Ability);
            UIUtil.SetColor(label_Ability, ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText));
        }

        /// <summary>
        /// With no table entry for currBase.playerEnchant the block is hidden. Otherwise it is
        /// visible only when the entry grants an ability, and its text is colored by outcome. It
        /// does not check the result's validity itself and relies on the caller having done so.
        /// </summary>
        public void Apply(Net.PlayerAwakenResultInfo awakenResult)
        {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(awakenResult.currBase.playerEnchant);
            if (data != null)
            {
                UIUtil.SetActive(root, data.isAbility);
                UIUtil.SetLabel(label_Ability, data.abilityDescID);
                UIUtil.SetColor(label_Ability, awakenResult.isSuccess ? ContentsColorTBL.GetColor(ContentsColorTBL.Type.AddSuccessText) : ContentsColorTBL.GetColor(ContentsColorTBL.Type.DeclineText));
            }
            else
                UIUtil.SetActive(root, false);
        }
    }
}

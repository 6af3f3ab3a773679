/*
 * Shows the seven batting or seven pitching stats of two players side by side, one row per stat.
 * The outer Apply picks the stat set from bPitcher and hands each row its stat type and both
 * players. Each row then reads the two values, shows "-" for missing or non-positive ones, and
 * colours each side's background by comparing it with the other side's value.
 */
using UnityEngine;

public class TeamManagePlayerStatCompareUI : UIBase {
    /// <summary>
    /// Rows in display order. Apply writes entries 0 to 6 without a length check, so the inspector
    /// array needs at least seven rows.
    /// </summary>
    [SerializeField]
    StatCompareUI[] uiStatCompare;

    [System.Serializable]
    public class StatCompareUI {
        public PlayerAddStat statType;
        public UILabel label_DestStat;
        public UISprite sprite_DestBG;
        public UILabel label_SrcStat;
        public UISprite sprite_SrcBG;
        public UILabel label_StatName;

        /// <summary>
        /// Resets the row first, then redraws it. A null player counts as stat 0, which later shows
        /// as "-" on a neutral background.
        /// </summary>
        public void Apply ( PlayerBase destPlayer, PlayerBase srcPlayer ) {
            ResetUI();

            int nDestStat = 0;
            int nSrcStat = 0;
            if ( destPlayer != null ) {
                nDestStat = destPlayer.GetStat ( statType );
            }
            if ( srcPlayer != null ) {
                nSrcStat = srcPlayer.GetStat ( statType );
            }
            
            UIUtil.SetLabel ( label_DestStat, GetStatLabel ( nDestStat ), GetColorStatLabel ( nDestStat ) );
            UIUtil.SetLabel ( label_SrcStat, GetStatLabel ( nSrcStat ), GetColorStatLabel ( nSrcStat ) );
            UIUtil.SetLabel ( label_StatName, Manage.Utility.GetAddStatName ( statType ) );

            // The arguments are swapped between the two calls, so each side is judged against the
            // other and at most one side gets each of the two highlight colours.
            UIUtil.SetColor ( sprite_DestBG, GetColorStatBG ( nDestStat, nSrcStat ) );
            UIUtil.SetColor ( sprite_SrcBG, GetColorStatBG ( nSrcStat, nDestStat ) );
        }

        /// <summary>
        /// Sets the stat type, so the same serialized row can show whichever stat the caller
        /// assigns at run time.
        /// </summary>
        public void Apply ( PlayerAddStat stat, PlayerBase destPlayer, PlayerBase srcPlayer ) {
            statType = stat;
            Apply ( destPlayer, srcPlayer );
        }

        /// <summary>
        /// Values of zero or below show as "-" rather than as a number, and they share the dimmed
        /// label colour from GetColorStatLabel.
        /// </summary>
        string GetStatLabel ( int myStat ) {
            if ( myStat <= 0 ) {
                return "-";
            }
            return myStat.ToString ();
        }
        UIColor GetColorStatLabel ( int myStat ) {
            if ( myStat <= 0 ) {
                return CustomColor.Color_09;
            }

            return CustomColor.Color_07;
        }
        /// <summary>
        /// Either side at or below zero, or both sides equal, gives the neutral Color_08. For
        /// example, with dest 60 and src 45, dest gets Color_14 (higher) and src gets Color_19
        /// (lower).
        /// </summary>
        UIColor GetColorStatBG ( int myStat, int compareStat ) {
            if ( myStat <= 0 || compareStat <= 0 ) {
                return CustomColor.Color_08;
            }
            else if ( myStat < compareStat ) {
                return CustomColor.Color_19;
            }
            else if ( myStat > compareStat ) {
                return CustomColor.Color_14;
            }
            return CustomColor.Color_08;
        }
        /// <summary>
        /// Puts the row back to dashes on neutral backgrounds before new values are drawn. The stat
        /// name label is not touched here.
        /// </summary>
        void ResetUI () {
            UIUtil.SetLabel ( label_DestStat, "-", CustomColor.Color_09 );
            UIUtil.SetLabel ( label_SrcStat, "-", CustomColor.Color_09 );

            UIUtil.SetColor ( sprite_DestBG, CustomColor.Color_08 );
            UIUtil.SetColor ( sprite_SrcBG, CustomColor.Color_08 );
        }
    }

    /// <summary>
    /// A null row array does nothing. The order of the Apply calls sets which row shows which stat,
    /// and it matches the order that TeamManagePreviewBoxUI.SetBaseStat uses for base stats.
    /// </summary>
    public void Apply ( PlayerBase destPlayer, PlayerBase srcPlayer, bool bPitcher ) {
        if ( uiStatCompare != null ) {
            int nIndex = 0;
            if ( !bPitcher ) {
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_LContact, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_RContact, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_Power, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_Eye, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_Speed, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_Defense, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.B_Throw, destPlayer, srcPlayer );
            }
            else {
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Control, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Movement, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Power, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Speed, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Stamina, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Spirits, destPlayer, srcPlayer );
                uiStatCompare[nIndex++].Apply ( PlayerAddStat.P_Recovery, destPlayer, srcPlayer );
            }
        }
    }
}

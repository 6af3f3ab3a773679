/*
 * Shows one round of a swing contest: two player slots and a result panel for the round's winner.
 * ApplyRound stores the round, redraws the player cards and clears the result panel. RefreshResult
 * then shows each side's home-run count. It shows the winner at once, or, when given a positive
 * time, starts a countdown that Update runs each frame. When the countdown reaches zero, Update
 * fills the result panel, so the winner appears only after the result lines have had that long to
 * animate. The round list polls the isAnim flag this sets to know when to move on.
 */
using System;
using UnityEngine;

using Match;

/// <summary>
/// 스윙대결의 라운드 한개 
/// </summary>
public class HRDerbyRoundUI : UIBase
{
	public Match.HRDerbyRound hrRound { get; private set; }
	/// <summary>
	/// Round and match numbers come from the serialized roundNo and matchNo. The round list uses
	/// them to look up which round this slot shows and to match slots by round number.
	/// </summary>
	public int noRound  { get { return this.roundNo; } }
	public int noMatch  { get { return this.matchNo; } }
	public float aniTime { get; private set; }
	public bool isAnim { get; private set; }

    /// <summary>
    /// One side's slot: the player card, a mark for the user-controlled player, decoration and
    /// highlight lines, and the home-run count label.
    /// </summary>
    [Serializable]
	public class RoundPlayerUI
	{
		public GameObject root_Card;
		public GameObject root_MyMark;
		public GameObject card_Prefab;
		public GameObject line_Deco;
		public GameObject line_Active;
		public UILabel label_HRCount;
        
        public void ApplyPlayerInfo(Match.HRDerbyPlayerEx player)
        {
			// Every piece is reset to its pre-result state first, so nothing from an earlier round
			// lingers. A null player leaves only the decoration line showing.
			UIUtil.SetActive(this.line_Deco, true);
            UIUtil.SetActive(this.line_Active, false);
			UIUtil.SetActive(this.label_HRCount, false);
			UIUtil.SetActive(this.root_Card, false);
			UIUtil.SetActive(this.root_MyMark, false);
            if (player != null)
            {
                SetPlayerUIs (player.player);
            }
		}

        private void SetPlayerUIs(Match.HRDerbyPlayer player)
        {
            UIUtil.SetActive(this.root_Card, true);
            // The mark appears only for the player the user controls.
            UIUtil.SetActive(this.root_MyMark, player.isUserCtrl);
            if(null != this.root_Card)
            {
                // PlayerCardUI 이거를 직접 가져온다
				PlayerCardUI cardUI = UIUtil.GetPrefab<PlayerCardUI>(this.root_Card, this.card_Prefab);
                if (null != cardUI)
                    cardUI.Apply(player.player);
            }
        }

        public void ApplyRoundResult(Match.HRDerbyPlayerEx player, bool isAnim)
        {
            if (player != null)
            {
                // The highlight animation is configured before line_Active is switched on, so the
                // playAutomatically setting is already in place when the line becomes visible.
                SetAnimationLine(isAnim);
                // A result above zero turns on the highlight line and draws the count in Color_15;
                // zero or less leaves the line off and uses Color_10. For example, result 1 with
                // totalCount 4 shows a highlighted 4.
                UIUtil.SetActive(this.line_Active, player.result > 0);
                UIUtil.SetActive(this.label_HRCount, true);
                UIUtil.SetLabel(this.label_HRCount, player.totalCount.ToString(), player.result > 0? CustomColor.Color_15 : CustomColor.Color_10);
            }
        }
        private void SetAnimationLine(bool isAnim)
        {
            if(null != this.line_Active)
            {

                Animation an = this.line_Active.GetComponent<Animation>();
                if(null != an)
                {
					// Without animation, automatic playback is switched off and nothing is played;
					// with it, playback is both enabled and started at once.
					if(false == isAnim)
					{
						an.playAutomatically = false;
					}
					else 
					{
                        an.playAutomatically = true;
						an.Play();
					}
                }

            }
        }
    }

    /// <summary>
    /// Result panel of the round: a decoration shown before a winner is known, then the winner's
    /// card, plus a victory mark when that winner is the user's player.
    /// </summary>
    [Serializable]
	public class RoundResultUI
	{
		public GameObject root_deco;
		public GameObject root_result;
		public GameObject card_Prefab;
        public GameObject root_UserVictory;

		public void ApplyResult(Match.HRDerbyPlayerEx winner)
		{
			if(winner == null)
			{
				UIUtil.SetActive(this.root_deco, true);
				UIUtil.SetActive(this.root_result, false);
                UIUtil.SetActive(this.root_UserVictory, false);
			}
			else
			{
				UIUtil.SetActive(this.root_deco, false);
				UIUtil.SetActive(this.root_result, true);
                // The victory mark is hidden first. It is switched on below only once a card was
                // found and the winner is user-controlled.
                UIUtil.SetActive(this.root_UserVictory, false);

                if(null != root_result && null != card_Prefab)
				{
                    // PlayerCardUI 이거를 직접 가져온다
                    PlayerCardUI cardUI = UIUtil.GetPrefab<PlayerCardUI>(this.root_result, this.card_Prefab);
                    if (null != cardUI)
                    {
                        cardUI.Apply(winner.player.player);
                        if (null != this.root_UserVictory && winner.isUserCtrl)
                            UIUtil.SetActive(this.root_UserVictory, true);
                    }
                }
			}
		}

	}

	[SerializeField]
	private int roundNo;
	[SerializeField]
	private int matchNo;
	[SerializeField]
	private RoundPlayerUI awayPlayerInfo;
	[SerializeField]
	private RoundPlayerUI homePlayerInfo;
	[SerializeField]
	private RoundResultUI resultUI;

	/// <summary>
	/// 결과 애니가 업데이트 된다.
	/// </summary>
	void Update()
	{
		// The countdown runs only while an animated result is pending on a round that has a
		// result. ApplyRound clears isAnim, so replacing the round stops it.
		if(this.isAnim && this.hrRound != null && this.hrRound.isResult)
		{
			this.aniTime -= Time.deltaTime;
			// On reaching zero, the time is clamped to 0 and the flag is cleared before the winner
			// is shown, so the winner is applied once.
			if(0.0f >= this.aniTime)
			{
				this.isAnim = false;
				this.aniTime = 0.0f;
				if(null != this.resultUI)
				{
					this.resultUI.ApplyResult(this.hrRound.GetWinner());
				}
			}
		}
	}

	/// <summary>
	/// Animation state is reset before the round is stored, so a countdown from the previous round
	/// can't finish onto the new one. With isResult, the result is shown at once, using a time of
	/// zero.
	/// </summary>
	public void ApplyRound(Match.HRDerbyRound round, bool isResult = false)
	{
		this.isAnim = false;
		this.aniTime = 0.0f;
		this.hrRound = round;
		RefreshRound();
		if(isResult)
		{
			RefreshResult(0);
		}
	}

	public bool RefreshRound()
	{
		if(this.hrRound != null)
		{
			if(null != this.awayPlayerInfo)
			{
				awayPlayerInfo.ApplyPlayerInfo(this.hrRound.awayPlayer);
			}
			if(null != this.homePlayerInfo)
			{
				homePlayerInfo.ApplyPlayerInfo(this.hrRound.homePlayer);
			}
			if(null != this.resultUI)
			{
				// Passing null returns the result panel to its decoration, hiding any winner shown
				// earlier.
				this.resultUI.ApplyResult(null);
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Does nothing and returns false until the round has a result.
	/// </summary>
	public bool RefreshResult(float aniTime= 0)
	{
		if(this.hrRound != null && this.hrRound.isResult)
		{
			this.aniTime = aniTime;
			// A positive time starts the countdown. For example, 1.0 sets isAnim, the sides' lines
			// animate, and Update shows the winner about a second later; 0 or less shows the
			// winner immediately below.
			this.isAnim = 0.0f < aniTime;
			if(null != this.awayPlayerInfo)
			{
				awayPlayerInfo.ApplyRoundResult(this.hrRound.awayPlayer, this.isAnim);
			}
			if(null != this.homePlayerInfo)
			{
				homePlayerInfo.ApplyRoundResult(this.hrRound.homePlayer, this.isAnim);
			}

			if(null != this.resultUI && false == this.isAnim)
			{
				this.resultUI.ApplyResult(this.hrRound.GetWinner());
			}
			return true;
		}
		return false;
	}
}

/*
 * Shows a panel with the growth results from a match reward and a Next button. Grow clicks
 * carrying a uID and Next clicks are forwarded to delegates set by the owner.
 */
using UnityEngine;

public class VersusMatchResultGrowUI : UIBase
{
	[SerializeField]
	UILabel				label_Next;
	[SerializeField]
	GameObject			goRoot_growth;
	[SerializeField]
	GameObject			goPrefab_growth;

	public MatchResultGrowthUI	uiGrowth				{ get; set; }
	public dgOnUIEvent			onClickNext				{ get; set; }
	public dgOnUIEventArg1		onClickGrow				{ get; set; }

	//Main Function ---------------------------
	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Next, 910901);

		// The growth child UI is created from the serialized prefab under goRoot_growth. Apply
		// fails if creation returned null.
		uiGrowth = MakeUI<MatchResultGrowthUI>(goRoot_growth, new UIResc("Match/MatchResultGrowthUI", goPrefab_growth), true, false);
	}

	public override void Clear()
	{
		// Delegates are cleared before base.Clear, so a reused panel does not call its previous
		// owner.
		uiGrowth = null;
		onClickNext = null;
		onClickGrow = null;

		base.Clear();
	}

	//Interface --------------------------
	public bool Apply(Match.GameReward reward)
	{
		// Returns false when the growth child is missing, so the caller can tell that nothing was
		// shown.
		if (null == uiGrowth)
		{
			return false;
		}

		// OnClickGrow is passed in so that grow clicks from the child reach onClickGrow.
		uiGrowth.Apply(reward, OnClickGrow);
		return true;
	}

	public void OnClickGrow(int uID)
	{
		if (null != onClickGrow)
		{
			onClickGrow(uID);
		}
	}

	public void OnClickNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickNext)
		{
			onClickNext();
		}
	}
}

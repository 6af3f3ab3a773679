/*
 * Shows a card reward for a PlayerBase. Apply builds a DualCardItem under goCardRoot, fills the
 * price, click, step and enchant-reward labels, and reveals goResult two seconds later. Clicking
 * the card flips it, and OnClickFinish runs onFinish before hiding the panel.
 */
using UnityEngine;

public class StepMissionCardRewardUI : UIBase
{
    //============================================================================
    // Serialize - value
    //============================================================================

    public dgOnUIEvent onFinish = null;

    [SerializeField]
    private GameObject goResult = null;
    [SerializeField]
    private GameObject goCardRoot = null;
    [SerializeField]
    private GameObject goCard_Prefeb = null;

    [SerializeField]
    private UILabel label_Price = null;     // 가격:
    [SerializeField]
    private UILabel label_Reward = null;    // 인챈트 +3 보상 획득
    [SerializeField]
    private UILabel label_Click = null;     // 카드를 눌러보세요
    [SerializeField]
    private UILabel label_Desc = null;      // 스텝 달성

	/// <summary>
	/// Set only by Apply; null until Apply runs.
	/// </summary>
	private DualCardItem uiCardItem;

	//============================================================================
	public void Apply(PlayerBase pb, int stepMissionID = 0)
	{
		AppSound.PlayUISound(UIEffectSound.Get_Player);

		UIUtil.SetActive(goResult, false);
		// If no card is produced, no label is set and goResult stays hidden, because OnInit is
		// never scheduled.
		uiCardItem = UIUtil.GetPrefab<DualCardItem>(goCardRoot, goCard_Prefeb);

		if ( uiCardItem != null )
		{
			uiCardItem.Apply(pb);
			uiCardItem.ApplyClickEvent(OnClickCard,1);
			
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(pb.price, false), null);
			UIUtil.SetLabel(label_Click, 925626, null);
			UIUtil.SetLabel(label_Desc, 938058, null);
			UIUtil.SetLabel(label_Reward, Manage.Utility.GetStringFormat(938057, pb.playerEnchant), null);

			// Invoke finds OnInit by its name string, so renaming that method silently stops the
			// delayed reveal.
			Invoke("OnInit", 2f);
		}
	}

	void OnInit()
	{
		UIUtil.SetActive(goResult, true);			
	}


	void OnClickCard(int id)
	{
		// This runs only through the click event that Apply attaches to a card it has already
		// built.
		uiCardItem.OnSwitch();
	}


    //============================================================================
    public void OnClickFinish()
    {
		// onFinish runs before the panel is deactivated.
		if( onFinish != null )
			onFinish();

        SetActive(false);
    }
}

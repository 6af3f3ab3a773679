/*
 * Tutorial list screen. Apply rebuilds one pooled row per TutorialManager entry and passes row
 * clicks up to ontutorial. It also shows overall progress as a "done/total" label and slider, plus
 * the final completion reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionTutorialUI : UIBase
{
	[SerializeField]
	Unit.StringUIs stringUIs;
	[SerializeField]
	UISlider slider;
	[SerializeField]
	UILabel label_complete;
	[SerializeField]
	UIScrollView Scroll;
	[SerializeField]
	UIGrid Grid;
	[SerializeField]
	UILabel label_Desc;
	[SerializeField]
	GameObjectPool pool;
	[SerializeField]
	Unit.ItemUnitUX uxItemSlot;

	public System.Action<TutorialInfoTBL.TYPE> ontutorial;

	public override void Init ()
	{
		// Prepares the summary reward slot; rows are built only in Apply.
		uxItemSlot.Init(new UIResc(AppResc.uiItemUnit36RS, true), null);
	}

	public void Apply()
	{
		// Returns old rows to the pool before rebuilding.
		pool.Remove (Grid.gameObject);
		foreach (KeyValuePair<TutorialInfoTBL.TYPE, Tutorial> item in Singleton<TutorialManager>.Inst.Get()) 
		{
			GameObject go = pool.AddChild(Grid.gameObject);
			go.GetComponent<OptionTutorialItemUI>().Apply(item.Value);
			// Every row's click is routed through OnTutorial to this screen's own handler.
			go.GetComponent<OptionTutorialItemUI>().ontutorial = OnTutorial;
		}

		Scroll.ResetPosition ();
		Grid.Reposition ();

		SetRewardInfo();
		SetString ();

	}

	void SetRewardInfo()
	{
		List<TutorialCompleteData> data = TutorialCompleteRewardTBL.GetData ();
		// Shows the reward of the last entry in the completion table, so the table needs at least
		// one entry.
		uxItemSlot.Apply(new ItemUnit(data[data.Count - 1].RewardItem, data[data.Count - 1].RewardItemValue), true);
		uxItemSlot.ActiveName (Singleton<TutorialManager>.Inst.IsComplete () == false);
		label_Desc.gameObject.SetActive (Singleton<TutorialManager>.Inst.IsComplete ());
		// E.g. 3 done of 8 shows "3/8".
		UIUtil.SetLabel(label_complete, Singleton<TutorialManager>.Inst.CompleteCount.ToString() + "/" + Singleton<TutorialManager>.Inst.MaxCount.ToString());
		// Float division, e.g. 3 of 8 sets the slider to 0.375.
		slider.value = (float) Singleton<TutorialManager>.Inst.CompleteCount/(float) Singleton<TutorialManager>.Inst.MaxCount;
	}

	void SetString()
	{
		Unit.StringUIs.SetLabel (stringUIs, 0, 992001);
		UIUtil.SetLabel (label_Desc, 992004);
	}

	void OnTutorial(TutorialInfoTBL.TYPE type)
	{
		ontutorial (type);
	}
}

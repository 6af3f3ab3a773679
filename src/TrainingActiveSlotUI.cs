using UnityEngine;

/// <summary>
/// The training slot of a training list line while a card trains: the card's step and the time
/// left.
/// </summary>
public class TrainingActiveSlotUI : MonoBehaviour
{
	[SerializeField] UILabel label_Step = null;
	[SerializeField] UILabel label_Time = null;

	public TrainingSlotData data { get; private set; }

	public void Init() { Clear(); }

	public void Clear()
	{
		data = null;
		UIUtil.SetLabel(label_Step, string.Empty);
		UIUtil.SetLabel(label_Time, string.Empty);
	}

	public void Apply(TrainingSlotData slot)
	{
		data = slot;
		if (slot == null) { Clear(); return; }
		UIUtil.SetLabel(label_Step, string.Format("{0}/{1}", slot.trainingStep, slot.trainingStepMax));
		ExpireTimer timer = slot.expireTimer;
		UIUtil.SetLabel(label_Time, Manage.Utility.ToExpireTimerStringStyle2(ref timer));
	}

	public void SetActive(bool active) { gameObject.SetActive(active); }
}

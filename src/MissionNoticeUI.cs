/*
 * Plays a one-shot mission notice banner. Apply fills labels, sprite and background colour from
 * MissionNoticeData. Only if that succeeds does it show the object, rewind and enable its
 * position, scale and alpha tweens, store the callback and play a sound. When the alpha tween
 * ends, OnFinishTweenAlpha runs the stored callback once, clears it and hides the object. If SetUI
 * rejects the data, nothing is shown and finishAction is neither stored nor called.
 */
using UnityEngine;
using Manage;

public class MissionNoticeUI : UIBase
{	
	[SerializeField] private UILabel label_RewardLv;
	[SerializeField] private UILabel label_RewardTitle;
	[SerializeField] private UILabel label_RewardDesc;
	[SerializeField] private UILabel label_RewardDesc2;
	[SerializeField] private UISprite sprite_Reward;
	[SerializeField] private UISprite sprite_Background;
	
	/// <summary>
	/// Callback from the latest successful Apply; while it is null, a finishing alpha tween does
	/// nothing.
	/// </summary>
	System.Action onFinish = null;

	public void OnFinishTweenPosition()
	{
	}

	public void OnFinishTweenScale()
	{
	}

	/// <summary>
	/// Only the alpha tween's end closes the notice; the position and scale hooks are empty.
	/// </summary>
	public void OnFinishTweenAlpha()
	{
		if(onFinish != null)
		{
			onFinish();
			// Cleared after the call, so a repeated alpha finish event cannot run the same
			// callback twice.
			onFinish = null;
			UIUtil.SetActive(gameObject, false);
		}
    }

	public void Apply(MissionNoticeData data, System.Action finishAction)
	{
		if(SetUI(data))
		{
			UIUtil.SetActive(gameObject, true);

			// Each tween is enabled and reset to its start, so a notice applied mid-animation
			// replays from the beginning.
			GetComponent<TweenPosition>().enabled = true;
			GetComponent<TweenPosition>().ResetToBeginning();

			GetComponent<TweenScale>().enabled = true;
			GetComponent<TweenScale>().ResetToBeginning();

			GetComponent<TweenAlpha>().enabled = true;
			GetComponent<TweenAlpha>().ResetToBeginning();

			// Replaces any callback from an earlier notice that has not fired yet; that earlier
			// callback will then not run.
			onFinish = finishAction;

			AppSound.PlayUISound(UIEffectSound.Ok);
		}
    }

	private bool SetUI(MissionNoticeData data)
	{
		if(data == null)
			return false;

		// Hidden by default; only a matching achievement condition or the two club cases show it
		// again.
		UIUtil.SetActive(label_RewardLv, false);

		// Every case returns false when its table has no entry, and unknown types return false
		// too, so Apply shows nothing.
		switch(data.type)
		{
		case MissionNoticeType.eDraftGageFull:
			UIUtil.SetLabel(label_RewardTitle, 934029);
			UIUtil.SetSprite(sprite_Reward, "MISSION_003", false);
			UIUtil.SetColor(sprite_Background, new UIColor(20, 30, 63));
			UIUtil.SetLabel(label_RewardDesc, 812201);
			UIUtil.SetLabel(label_RewardDesc2, 812202);
			break;
		case MissionNoticeType.eDraftDayFull:
			UIUtil.SetLabel(label_RewardTitle, 934029);
			UIUtil.SetSprite(sprite_Reward, "MISSION_003", false);
			UIUtil.SetColor(sprite_Background, new UIColor(20, 30, 63));
			UIUtil.SetLabel(label_RewardDesc, 812203);
			UIUtil.SetLabel(label_RewardDesc2, 812204);
			break;
		case MissionNoticeType.eAchivementMission:
			{
				MissionAchievementData missionData = MissionAchievementTBL.GetData(data.missionID);
				if(missionData != null)
				{
					// Each condition equal to data.count writes its 1-based index, so the last
					// match wins; a count equal to the third condition gives "Lv.3".
					for(int i=0; i<missionData.nMission_Condition.Length; ++i)
					{
						if(missionData.nMission_Condition[i] == data.count)
						{
							UIUtil.SetActive(label_RewardLv, true);
							UIUtil.SetLabel(label_RewardLv, string.Format("Lv.{0}", i+1));
						}
					}

					UIUtil.SetLabel(label_RewardTitle, 913081);
					UIUtil.SetSprite(sprite_Reward, "MISSION_002", false);
					UIUtil.SetColor(sprite_Background, new UIColor(100, 112, 134));
					string strDesc = Utility.GetStringFormat(913078, Utility.GetString(missionData.szMission_Small_Name), data.count);
					UIUtil.SetLabel(label_RewardDesc, strDesc);
					// The achievement text is formatted with data.count, while the daily case
					// shows its text without the count.
					UIUtil.SetLabel(label_RewardDesc2, Utility.GetStringFormat(missionData.szMission_Text, data.count));
				}
				else
					return false;
			}
			break;
		case MissionNoticeType.eDailyMission:
			{
				MissionDailyTBLData missionData = MissionDailyTBL.GetData(data.missionID);
				if(missionData != null)
				{
					UIUtil.SetLabel(label_RewardTitle, 913082);
					UIUtil.SetSprite(sprite_Reward, "MISSION_001", false);
					UIUtil.SetColor(sprite_Background, new UIColor(0, 66, 178));
					string strDesc = Utility.GetStringFormat(913078, Utility.GetString(missionData.szMission_Name), data.count);
					UIUtil.SetLabel(label_RewardDesc, strDesc);
					UIUtil.SetLabel(label_RewardDesc2, Utility.GetString(missionData.szMission_Text));
				}
				else
					return false;
			}
			break;
		case MissionNoticeType.eClubDailyMission:
			{
				MissionClubData missionData = MissionClubDailyTBL.GetData(data.missionID);
				if(missionData != null)
				{
					UIUtil.SetActive(label_RewardLv, true);
					UIUtil.SetLabel(label_RewardTitle, 913083);
					// The club cases fill the level label from a string ID rather than with a
					// "Lv." number.
					UIUtil.SetLabel(label_RewardLv, 913086);
					UIUtil.SetSprite(sprite_Reward, "MISSION_003", false);
					UIUtil.SetColor(sprite_Background, new UIColor(20, 30, 63));
					string strDesc = Utility.GetStringFormat(913080, Utility.GetString(missionData.name));
					UIUtil.SetLabel(label_RewardDesc, strDesc);
					UIUtil.SetLabel(label_RewardDesc2, Utility.GetStringFormat(missionData.text, data.count));
				}
				else
					return false;
			}
			break;
		case MissionNoticeType.eClubWeeklyMission:
			{
				MissionClubWeeklyData missionData = MissionClubWeeklyTBL.GetData(data.missionID);
				if(missionData != null)
				{
					UIUtil.SetActive(label_RewardLv, true);
					UIUtil.SetLabel(label_RewardTitle, 913083);
					UIUtil.SetLabel(label_RewardLv, 913087);
					UIUtil.SetSprite(sprite_Reward, "MISSION_003", false);
					UIUtil.SetColor(sprite_Background, new UIColor(20, 30, 63));
					string strDesc = Utility.GetStringFormat(913079, Utility.GetString(missionData.defaultData.name), data.count);
					UIUtil.SetLabel(label_RewardDesc, strDesc);
					UIUtil.SetLabel(label_RewardDesc2, Utility.GetStringFormat(missionData.defaultData.text, data.count));
				}
				else
					return false;
			}
			break;
		case MissionNoticeType.eNewReturnMission:
			{
				// These entries are keyed by term, userType and stage rather than by missionID.
				NewDailyMissionTBLData missionData = Singleton<NewDailyMissionTBL>.Inst.GetData(data.term, data.userType, data.stage);
				if(missionData != null)
				{
					// userType 1 selects one title, sprite and colour set, and any other value
					// selects the second; both remove Environment.NewLine sequences from the text.
					if(data.userType == 1)
					{
						UIUtil.SetLabel(label_RewardTitle, 913084);
						UIUtil.SetSprite(sprite_Reward, "MISSION_004", false);
						UIUtil.SetColor(sprite_Background, new UIColor(57, 127, 10));
						string strDesc = Utility.GetStringFormat(913080, Utility.GetString(missionData.szMission_Name));
						UIUtil.SetLabel(label_RewardDesc, strDesc);
						UIUtil.SetLabel(label_RewardDesc2, Utility.GetString(missionData.szMission_Text).Replace(System.Environment.NewLine, string.Empty));
					}
					else
					{
						UIUtil.SetLabel(label_RewardTitle, 913085);
						UIUtil.SetSprite(sprite_Reward, "MISSION_005", false);
						UIUtil.SetColor(sprite_Background, new UIColor(197, 90, 0));
						string strDesc = Utility.GetStringFormat(913080, Utility.GetString(missionData.szMission_Name));
						UIUtil.SetLabel(label_RewardDesc, strDesc);
						UIUtil.SetLabel(label_RewardDesc2, Utility.GetString(missionData.szMission_Text).Replace(System.Environment.NewLine, string.Empty));
					}
				}
				else
					return false;
			}
			break;
		default:
			return false;
		}

		return true;
	}
}

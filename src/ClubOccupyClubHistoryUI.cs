/*
 * Fills a club occupation history panel from one of two record kinds. A field record gives a
 * ranked list of users plus the club's own stadium result and per-field point and rank. A stadium
 * record gives the winning club first, followed by the other clubs. List rows come from a
 * GameObjectPool of row prefabs placed under a grid, and that pool is created in Init, so Init
 * must run before either Apply. Each Apply empties the pool, sets fixed labels and field names,
 * and hides the empty message; filling the list can then switch back to the empty view. Enter and
 * Exit let a state manager show and hide the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyClubHistoryUI : UIBase, IState
{
	[Serializable]
	public class OccupyFieldInfosUI
	{
		public ClubOccupyField type;

		public int stadiumID;

		public UILabel label_Name;

		public UILabel label_Point;

		public UILabel label_Rate;

		public int fieldID => (int)type;

		public void SetType(ClubOccupyField _type)
		{
			type = _type;
		}

		public void SetName(int stadiumID)
		{
			UIUtil.SetLabel(label_Name, GetName(stadiumID), ContentsColorTBL.GetUIColor(10));
		}

		/// <summary>
		/// For the five field types it passes the enum's integer value minus one as the field index
		/// for the stadium. The Max type gets a fixed string, and any other type gets an empty
		/// name.
		/// </summary>
		private string GetName(int stadiumID)
		{
			switch (type)
			{
			case ClubOccupyField.Field_First:
			case ClubOccupyField.Field_Second:
			case ClubOccupyField.Field_Third:
			case ClubOccupyField.Field_Fourth:
			case ClubOccupyField.Field_Fifth:
				return Club.Utility.GetFieldName(stadiumID, fieldID - 1);
			case ClubOccupyField.Max:
				return Manage.Utility.GetString(970709);
			default:
				return string.Empty;
			}
		}
	}

	[Serializable]
	public class ClubResultUI
	{
		public Unit.StringUIs stringUIs;

		public UILabel label_Stadium;

		public UITexture texture_Stadium;

		public UILabel label_Result;

		public UILabel[] label_FieldNames;

		public UILabel[] label_FieldResults;

		public void Apply(ClubOccupyHistory.FieldRecord record)
		{
			StaticUIs();
			SetMyClub(record);
			SetFields(record.fields);
		}

		private void StaticUIs()
		{
			Unit.StringUIs.SetLabel(stringUIs, 0, 970744);
			Unit.StringUIs.SetLabel(stringUIs, 1, 970745);
			Unit.StringUIs.SetLabel(stringUIs, 2, 970746);
		}

		private void SetMyClub(ClubOccupyHistory.FieldRecord record)
		{
			UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(record.stadiumID));
			UIUtil.SetLabel(label_Stadium, Club.Utility.GetStadiumName(record.stadiumID));
			UIUtil.SetLabel(label_Result, GetPoint(record.point));
		}

		/// <summary>
		/// Writes nothing unless both label arrays have the same length. It fills as many pairs as
		/// the shorter of the labels and the fields allow, so 5 label pairs with 3 fields set pairs
		/// 0 to 2 and leave pairs 3 and 4 with their previous text.
		/// </summary>
		private void SetFields(List<Club.OccupyField> fields)
		{
			if (fields == null)
			{
				return;
			}
			if (label_FieldNames.Length != label_FieldResults.Length)
			{
				return;
			}
			for (int i = 0; i < label_FieldNames.Length && fields.Count > i; i++)
			{
				UIUtil.SetLabel(label_FieldNames[i], fields[i].GetFieldName());
				UIUtil.SetLabel(label_FieldResults[i], GetPointRank(fields[i].rank, fields[i].fieldPoint));
			}
		}

		private string GetPoint(long _point)
		{
			string stringFormat = Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(_point));
			return string.Format("{0}", stringFormat);
		}

		/// <summary>
		/// Builds "points/rank". A rank of 0 or below shows a fixed string instead of a number. For
		/// example, rank 2 with 1500 points gives the formatted 1500, a slash, then the rank format
		/// filled with 2.
		/// </summary>
		private string GetPointRank(int _rank, long _point)
		{
			string stringFormat = Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(_point));
			string rankText = (0 >= _rank) ? Manage.Utility.GetString(970616) : Manage.Utility.GetStringFormat(970610, _rank);
			return string.Format("{0}/{1}", stringFormat, rankText);
		}
	}

	public dgOnUIEvent onEnterEvent;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UIBase goPrefab;

	[SerializeField]
	private UILabel label_Empty;

	[SerializeField]
	private GameObject go_Empty;

	[SerializeField]
	private GameObject go_ClubResult;

	[SerializeField]
	private GameObject go_OccupyFieldDescs;

	public ClubResultUI uiClubResult;

	public OccupyFieldInfosUI[] uiOccupyFieldDescs;

	public GameObjectPool goPool
	{
		get;
		private set;
	}

	public void Enter()
	{
		this.SetActive(isActive: true);
		if (this.onEnterEvent != null)
		{
			this.onEnterEvent();
		}
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		this.SetActive(isActive: false);
	}

	public override void Init()
	{
		base.Init();
		// Creates the row pool as a component on this object, using the prefab loaded through
		// UIManager. Every list row in this panel comes from this pool.
		this.goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc(this.goPrefab)), 5, 5);
		// The array needs at least six entries. Slot 0 is set to the Max row and slots 1 to 5 to
		// the five fields in order; a shorter array throws here.
		if (this.uiOccupyFieldDescs != null)
		{
			int slot = 0;
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Max);
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Field_First);
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Field_Second);
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Field_Third);
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Field_Fourth);
			this.uiOccupyFieldDescs[slot++].SetType(ClubOccupyField.Field_Fifth);
		}
	}

	public override void Clear()
	{
		// Dropping the pool means Apply cannot be used again until Init recreates it.
		this.goPool = null;
		base.Clear();
	}

	private void ClearPool()
	{
		// When the pool reports that it removed children from the grid, the grid is marked to lay
		// itself out again.
		if (this.goPool.Remove(this.uiGrid.gameObject))
		{
			this.uiGrid.repositionNow = true;
		}
	}

	/// <summary>
	/// SetEmpty(false) runs before SetList, so SetList can still switch to the empty view when
	/// there are no users. The club result is written even then, but its panel stays hidden.
	/// </summary>
	public void Apply(ClubOccupyHistory.FieldRecord fieldRecord)
	{
		ClearPool();
		SetStaticUIs();
		SetEmptyDesc(fieldRecord.stadiumID);
		SetEmpty(isActive: false);
		SetTitle(fieldRecord.stadiumID);
		SetList(fieldRecord.users);
		SetClubResult(fieldRecord);
	}

	public void Apply(ClubOccupyHistory.StadiumRecord stadiumRecord)
	{
		ClearPool();
		SetStaticUIs();
		SetEmptyDesc(stadiumRecord.stadiumID);
		SetEmpty(isActive: false);
		SetTitle(stadiumRecord.stadiumID);
		// The winner row is added before the others so it sits at the top of the grid. AddItem
		// skips it when its club key is not positive.
		AddItem(stadiumRecord.records.winnerRecord);
		SetList(stadiumRecord);
	}

	private void SetStaticUIs()
	{
		UIUtil.SetLabel(base.transform, "Label_RankDesc", 970702, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(base.transform, "Label_UserDesc", 970703, ContentsColorTBL.GetColor(10));
		UIUtil.SetLabel(base.transform, "Label_ClubDesc", 970904, ContentsColorTBL.GetColor(10));
	}

	private void SetTitle(int stadiumID)
	{
		if (this.uiOccupyFieldDescs != null)
		{
			for (int i = 0; i < this.uiOccupyFieldDescs.Length; i++)
			{
				if (this.uiOccupyFieldDescs[i] != null)
				{
					this.uiOccupyFieldDescs[i].SetName(stadiumID);
				}
			}
		}
	}

	private void SetList(List<Club.OccupyUser> users)
	{
		// An empty list shows the empty message and hides the result and field panels. A null list
		// throws here.
		if (users.Count < 1)
		{
			SetEmpty(isActive: true);
			return;
		}
		for (int i = 0; i < users.Count; i++)
		{
			// The rank shown comes from each user's pointRank, not from the loop position, so the
			// displayed order follows the list but the numbers come from the data.
			AddItem(users[i], users[i].pointRank);
			this.uiGrid.Reposition();
		}
		// Brings the scroll view back to its starting position after all rows are added.
		this.uiScrollView.ResetPosition();
	}

	private void SetList(ClubOccupyHistory.StadiumRecord stadiumRecrod)
	{
		// The empty view is used only when both the winner and the other records are empty.
		// Otherwise every non-null record is added below the winner.
		if (stadiumRecrod.records.IsEmptyOtherRecord() && stadiumRecrod.records.IsEmptyWinnerRecord())
		{
			SetEmpty(isActive: true);
			return;
		}
		for (int i = 0; i < stadiumRecrod.records.records.Count; i++)
		{
			Club.OccupyStadiumRecord occupyStadiumRecord = stadiumRecrod.records.records[i];
			if (occupyStadiumRecord != null)
			{
				AddItem(occupyStadiumRecord);
				this.uiGrid.Reposition();
			}
		}
		this.uiScrollView.ResetPosition();
	}

	private void AddItem(Club.OccupyUser user, int idx)
	{
		// Users whose key is 0 or below get no row. A row is also skipped when the pool returns no
		// object or the object has no rank item component.
		if (user.userKey > 0)
		{
			// Each new row is initialised and then filled, so it shows only the values passed in
			// here.
			GameObject itemObject = this.goPool.AddChild(this.uiGrid.gameObject);
			if (null != itemObject)
			{
				ClubHistoryRankItemUI rankItemUI = itemObject.GetComponent<ClubHistoryRankItemUI>();
				if (null != rankItemUI)
				{
					rankItemUI.Init();
					rankItemUI.Apply(user, idx);
				}
			}
		}
	}

	private void AddItem(Club.OccupyStadiumRecord record)
	{
		if (record.clubBase.clubKey > 0)
		{
			GameObject itemObject = this.goPool.AddChild(this.uiGrid.gameObject);
			if (null != itemObject)
			{
				ClubHistoryRankItemUI rankItemUI = itemObject.GetComponent<ClubHistoryRankItemUI>();
				if (null != rankItemUI)
				{
					rankItemUI.Init();
					rankItemUI.Apply(record);
				}
			}
		}
	}

	private void SetClubResult(ClubOccupyHistory.FieldRecord fieldRecord)
	{
		if (uiClubResult != null)
		{
			uiClubResult.Apply(fieldRecord);
		}
	}

	/// <summary>
	/// A positive stadium ID selects one empty message, and 0 or below selects the other.
	/// </summary>
	private void SetEmptyDesc(int stdaiumID)
	{
		if (stdaiumID > 0)
		{
			UIUtil.SetLabel(label_Empty, 970719);
		}
		else
		{
			UIUtil.SetLabel(label_Empty, 970797);
		}
	}

	/// <summary>
	/// The empty message and the result/field-description panels are always shown opposite each
	/// other.
	/// </summary>
	private void SetEmpty(bool isActive)
	{
		UIUtil.SetActive(go_Empty, isActive);
		UIUtil.SetActive(go_ClubResult, !isActive);
		UIUtil.SetActive(go_OccupyFieldDescs, !isActive);
	}
}

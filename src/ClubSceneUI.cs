/*
 * Manages the club scene UIs, one slot per UIType value. Init reserves the slots before the base
 * manager initializes. ActiveClubSceneUI maps a type to its prefab resource path, activates it in
 * that slot, and logs an error when activation returns null. InactiveClubSceneUI deactivates by
 * the same slot index.
 */
using UnityEngine;

public class ClubSceneUI : UIManager
{
	public enum UIType
	{
		Main,
		Search,
		OccupyMain,
		OccupyField,
		OccupyMatchStart,
		OccupyMatchResult,
		Max,
	}

	public override void Init()
	{
		// Max is the entry count, so six slots are reserved, indexed 0 to 5 in enum order. That
		// order must match the casts used in Active and Inactive.
		NewBases((int)UIType.Max);
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public T ActiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		UIResc rResc = GetResc(type);

		T ui = Active<T>((int)type, rResc);

		if (ui == null)
		{
			Debug.LogErrorFormat("[CLUB] UI Active is failed! ( {0}, {1} )", type.ToString(), typeof(T).Name);
		}

		return ui;
	}

	public T InactiveClubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}

	private UIResc GetResc(UIType type)
	{
		switch (type)
		{
			case UIType.Search:
				return new UIResc("Club/ClubSearchSceneUI");

			case UIType.Main:
				return new UIResc("Club/ClubMainSceneUI");

			case UIType.OccupyMain:
				return new UIResc("Club/ClubOccupyMainSceneUI");

			case UIType.OccupyField:
				return new UIResc("Club/ClubOccupyFieldSceneUI");

			case UIType.OccupyMatchStart:
				return new UIResc("Club/ClubOccupyMatchStartSceneUI");

			case UIType.OccupyMatchResult:
				return new UIResc("Club/ClubOccupyMatchResultSceneUI");
		}

		// Max, or any type without a case, yields a default UIResc rather than a path.
		return default(UIResc);
	}
}

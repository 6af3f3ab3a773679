/*
 * Builds and tears down the result screen's nine sub-panels as one unit. Each panel sits in a
 * serializable container that holds an inspector root object and prefab. The screen's Init calls
 * Init on every container, which creates the panel under its root through MakeUI and keeps it in
 * uiObject; the screen's Clear reverses this. Other code reaches a panel through the container's
 * uiObject and should check the valid flag first, because a container whose root was left
 * unassigned never creates its panel.
 */
using UnityEngine;

/// <summary>
/// 경기 결과 UI의 각 컨텐츠들을 제어 관리하는 클래스
/// </summary>
public class MatchResultGroupUI : UIBase
{
	[SerializeField]
	protected ResultBoardGroup groupResultBoard = null;	// 결과 스코어 보드
	[SerializeField]
	protected ScoreBoardGroup groupScoreBoard = null;	// 이닝 스코어 보드
	[SerializeField]
	protected PitcherRecGroup groupPitcherRec = null;	// 투수 기록
	[SerializeField]
	protected MyTeamRecGroup groupMyTeamRec = null;		// 팀 주요 기록
	[SerializeField]
	protected VersusGradeGroup groupVersusGrade = null;	// 대전 승급전 결과
	[SerializeField]
	protected VersusGradeEffGroup groupVersusEffGrade = null;	// 대전 효율승급전 결과
	[SerializeField]
	protected VersusPointGradeGroup groupVersusPointGrade = null;	// 대전 승점승급전 결과
	[SerializeField]
	protected ClubOccupyResultGroup groupClubOccupyResult = null;	// 클럽 점령전 결과
	[SerializeField]
	protected SurvivalResultGroup groupSurvivalResult = null;	// 인기투표 결과
	
	#region UIBase members

	/// <summary>
	/// Runs base.Init before any container so the screen itself is initialised before panels are
	/// created. Each container field is dereferenced directly, so all nine must be assigned in the
	/// inspector.
	/// </summary>
	public override void Init()
	{
		base.Init();

		groupResultBoard.Init();
		groupScoreBoard.Init();
		groupPitcherRec.Init();
		groupMyTeamRec.Init();
		groupVersusGrade.Init();
		groupVersusEffGrade.Init();
		groupVersusPointGrade.Init();
		groupClubOccupyResult.Init();
		groupSurvivalResult.Init();
	}
	
	/// <summary>
	/// Clears every panel first and calls base.Clear last, the reverse of Init's order. A container
	/// whose panel was never created simply skips its own clear.
	/// </summary>
	public override void Clear()
	{
		groupResultBoard.Clear();
		groupScoreBoard.Clear();
		groupPitcherRec.Clear();
		groupMyTeamRec.Clear();
		groupVersusGrade.Clear();
		groupVersusEffGrade.Clear();
		groupVersusPointGrade.Clear();
		groupClubOccupyResult.Clear();
		groupSurvivalResult.Clear();
		
		base.Clear();
	}

	#endregion

	/// <summary>
	/// 경기 결과 보드 컨테이너
	/// </summary>
	[System.Serializable]
	public class ResultBoardGroup
	{
		/// <summary>
		/// Inspector-assigned parent for the panel; leaving it empty makes Init skip creation, and
		/// uiObject then stays null.
		/// </summary>
		[SerializeField]
		private GameObject          root_object = null;
		[SerializeField]
		private MatchResultBoardUI  prefab_object = null;

		/// <summary>
		/// Set only by Init and reset to null by Clear, so null means no panel currently exists.
		/// </summary>
		public MatchResultBoardUI   uiObject { get; private set; }
		/// <summary>
		/// True from a successful Init until the next Clear.
		/// </summary>
		public bool                 isValid { get { return (null != uiObject) ? true : false; } }

		public void Init()
		{
			if( null != root_object )
			{
				// MakeUI is called unqualified from inside a nested class, so it is a static
				// member reachable through MatchResultGroupUI or its bases. It receives the root,
				// a UIResc built from the resource path and the inspector prefab, and two flags.
				uiObject = MakeUI<MatchResultBoardUI>( root_object,
													   new UIResc( "Match/MatchResultBoardUI", prefab_object ),
													   true, false );
			}
		}

		/// <summary>
		/// Clears the panel before dropping the reference. Once uiObject is null, a repeated call
		/// does nothing.
		/// </summary>
		public void Clear()
		{
			if( null != uiObject )
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 스코어 보드 컨테이너
	/// </summary>
	[System.Serializable]
	public class ScoreBoardGroup
	{
		/// <summary>
		/// Same root, prefab and uiObject pattern as ResultBoardGroup, with MatchScoreBoardUI as
		/// the panel type.
		/// </summary>
		[SerializeField]
		private GameObject          root_object = null;
		[SerializeField]
		private MatchScoreBoardUI   prefab_object = null;
		
		public MatchScoreBoardUI    uiObject { get; private set; }
		public bool                 isValid { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if( null != root_object )
			{
				uiObject = MakeUI<MatchScoreBoardUI>( root_object,
													  new UIResc("Match/MatchScoreBoardUI", prefab_object),
													  true, false );
			}
		}
		
		public void Clear()
		{
			if( null != uiObject )
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 투수 기록 컨테이너
	/// </summary>
	[System.Serializable]
	public class PitcherRecGroup
	{
		/// <summary>
		/// Holds the panel that MatchResultPitcherUI.Apply later fills with the win, save, lose and
		/// hold pitchers.
		/// </summary>
		[SerializeField]
		private GameObject          root_object = null;
		[SerializeField]
		private MatchResultPitcherUI  prefab_object = null;
		
		public MatchResultPitcherUI    uiObject { get; private set; }
		public bool                 isValid { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if( null != root_object )
			{
				uiObject = MakeUI<MatchResultPitcherUI>( root_object,
				                                      new UIResc("Match/MatchResultPitcherUI", prefab_object),
				                                      true, false );
			}
		}
		
		public void Clear()
		{
			if( null != uiObject )
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 팀 주요 기록 컨테이너
	/// </summary>
	[System.Serializable]
	public class MyTeamRecGroup
	{
		/// <summary>
		/// Holds the MatchResultTeamRecUI panel. Creating it here only builds the panel; its record
		/// lines are filled by its Apply.
		/// </summary>
		[SerializeField]
		private GameObject              root_object = null;
		[SerializeField]
		private MatchResultTeamRecUI    prefab_object = null;

		public MatchResultTeamRecUI     uiObject { get; private set; }
		public bool                     isValid { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if( null != root_object )
			{
				uiObject = MakeUI<MatchResultTeamRecUI>( root_object,
				                                      new UIResc("Match/MatchResultTeamRecUI", prefab_object),
				                                      true, false );
			}
		}
		
		public void Clear()
		{
			if( null != uiObject )
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 승급전 기록 컨테이너
	/// </summary>
	[System.Serializable]
	public class VersusGradeGroup
	{
		/// <summary>
		/// Same pattern again, with the resource path Match/MatchResultVsGradeUI.
		/// </summary>
		[SerializeField]
		private GameObject              root_object = null;
		[SerializeField]
		private MatchResultVsGradeUI    prefab_object = null;

		public MatchResultVsGradeUI     uiObject { get; private set; }
		public bool                     isValid { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if( null != root_object )
			{
				uiObject = MakeUI<MatchResultVsGradeUI>( root_object,
				                                      new UIResc("Match/MatchResultVsGradeUI", prefab_object),
				                                      true, false );
			}
		}
		
		public void Clear()
		{
			if( null != uiObject )
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 대전 효율승급 리스트 컨테이너
	/// </summary>
	[System.Serializable]
	public class VersusGradeEffGroup
	{
		[SerializeField]
		private GameObject                  root_object = null;
		[SerializeField]
		private MatchResultVsEffGradeUI     prefab_object = null;

		public MatchResultVsEffGradeUI      uiObject { get; private set; }
		/// <summary>
		/// Exposes the same uiObject null test as isValid in the other containers, under the name
		/// isVaild. VersusPointGradeGroup and ClubOccupyResultGroup use that name too.
		/// </summary>
		public bool                         isVaild { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if (null != root_object)
			{
				uiObject = MakeUI<MatchResultVsEffGradeUI>(root_object,
				                                    new UIResc("Match/MatchResultVsEffGradeUI", prefab_object),
				                                    true, false);
			}
		}
		
		public void Clear()
		{
			if (null != uiObject)
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	
	/// <summary>
	/// 경기 결과 대전 승점 리스트 컨테이너
	/// </summary>
	[System.Serializable]
	public class VersusPointGradeGroup
	{
		/// <summary>
		/// Same pattern, with MatchResultVsPointGradeUI as the panel type.
		/// </summary>
		[SerializeField]
		private GameObject                   root_object = null;
		[SerializeField]
		private MatchResultVsPointGradeUI    prefab_object = null;

		public MatchResultVsPointGradeUI     uiObject { get; private set; }
		public bool                          isVaild { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if (null != root_object)
			{
				uiObject = MakeUI<MatchResultVsPointGradeUI>(root_object,
				                                    new UIResc("Match/MatchResultVsPointGradeUI", prefab_object),
				                                    true, false);
			}
		}
		
		public void Clear()
		{
			if (null != uiObject)
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 클럽 점령전 리스트 컨테이너
	/// </summary>
	[System.Serializable]
	public class ClubOccupyResultGroup
	{
		/// <summary>
		/// Same pattern, with MatchResultClubOccupyUI as the panel type.
		/// </summary>
		[SerializeField]
		private GameObject					root_object = null;
		[SerializeField]
		private MatchResultClubOccupyUI		prefab_object = null;
		
		public MatchResultClubOccupyUI		uiObject { get; private set; }
		public bool                         isVaild { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if (null != root_object)
			{
				uiObject = MakeUI<MatchResultClubOccupyUI>(root_object,
				                                    new UIResc("Match/MatchResultClubOccupyUI", prefab_object),
				                                    true, false);
			}
		}
		
		public void Clear()
		{
			if (null != uiObject)
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}

	/// <summary>
	/// 경기 결과 인기투표 결과 컨테이너
	/// </summary>
	[System.Serializable]
	public class SurvivalResultGroup
	{
		/// <summary>
		/// Holds the MatchResultSurvivalUI panel. That class overrides neither Init nor Clear, so
		/// the calls here reach UIBase directly, and its labels are written only by its Apply.
		/// </summary>
		[SerializeField]
		private GameObject                                root_object = null;
		[SerializeField]
		private MatchResultSurvivalUI  prefab_object = null;
		
		public MatchResultSurvivalUI    uiObject { get; private set; }
		public bool                                    isValid { get { return (null != uiObject) ? true : false; } }
		
		public void Init()
		{
			if (null != root_object)
			{
				uiObject = MakeUI<MatchResultSurvivalUI>(root_object,
				                                      new UIResc("Match/MatchResultSurvivalUI", prefab_object),
				                                      true, false);
			}
		}
		
		public void Clear()
		{
			if (null != uiObject)
			{
				uiObject.Clear();
				uiObject = null;
			}
		}
	}
}

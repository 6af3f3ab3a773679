/*
 * Tracks tutorial progress: one Tutorial object per TutorialInfoTBL type, a count of completed
 * ones, and which tutorial is running. init loads the table once. Start and End bracket a run and
 * set CurrentTutorial. ApplyComplete marks tutorials finished from completion IDs. End also picks
 * the next scene, which is team creation or login after the in-game tutorial and the option scene
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using Log;

//######################################################################
//	TutorialManager
//######################################################################
public partial class TutorialManager : Singleton<TutorialManager>
{
	private Dictionary<TutorialInfoTBL.TYPE, Tutorial> dicDatas = new Dictionary<TutorialInfoTBL.TYPE, Tutorial>();

	public int CompleteCount = 0;
	/// <summary>
	/// Equals the number of tutorial types loaded, so it is 0 before init.
	/// </summary>
	public int MaxCount { get { return ( dicDatas.Count ); } }

	public TutorialInfoTBL.TYPE CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

	public int CurrentTutorialSubIndex = 0;

    public bool isFullBuild = false;

    public bool bForceTutorialTry = false;

    public Match.DataManager matchDataMgr = null;

    /// <summary>
    /// True while the user has no team yet (UserBase.isValid holds for a team number of 0 or less),
    /// and that is what sends the in-game tutorial's end back to team creation.
    /// </summary>
    public bool isEnterTeamCreate {
        get
        {
            return Singleton<UserBase>.Inst.isValid;
        }
    }

#region __INIT__
	public void init()
	{
		// 한번만 데이터를 읽어온다.
		if( dicDatas.Count > 0 ) return;

        // This only runs while the dictionary is empty, and Clear empties it so the next init
        // reloads. Dictionary.Add throws if the table holds two rows of one type.
        List<TutorialInfoData> list = TutorialInfoTBL.GetData();
        for ( int i = 0; i < list.Count; ++i )
        {
			Tutorial data = new Tutorial( list[ i ] );
            dicDatas.Add( list[ i ].type, data );
        }
	}
#endregion

	public void Clear()
	{
		this.dicDatas.Clear();
		this.CompleteCount = 0;
		this.CurrentTutorial = TutorialInfoTBL.TYPE.NONE;
		this.CurrentTutorialSubIndex = 0;
        this.isFullBuild = false;
    }

#region __GET__
	public Dictionary<TutorialInfoTBL.TYPE, Tutorial> Get()
	{
		return dicDatas;
	}

    public bool IsComplete()
    {
        // Before init both counts are 0, so this returns true on an empty manager.
        return ( this.CompleteCount == MaxCount );
    }

	public bool IsComplete(TutorialInfoTBL.TYPE type)
	{
		// The type must be loaded: Find returns null for an unknown type, and bComplete is read
		// without a check.
		Tutorial tuto = Find(type);
		return tuto.bComplete;
	}
#endregion

#region __START__

    /// <summary>
    /// 튜토리얼이 완료되지 않았을때 열어라!
    /// </summary>
    public void OnTutorialTry()
    {
        if ( isEnterTeamCreate )
        {
            // Asks for confirmation only while isEnterTeamCreate holds; OnTutorial then acts on
            // the answer.
            MessageBoxUI.Open( MsgType.OkCancel, OnTutorial, NotiType.Notification, 0, 992005, 0, 0, -1L, -1L, -1L, -1L );
        }
    }

    private void OnTutorial( MsgID id )
    {
        if ( id == MsgID.Ok )
        {
            // Cancel does nothing. Ok loads the option scene with argument 2, the same scene End
            // uses as its default exit.
            AppScene.Load( SceneType.OptionScene, 2, false );
        }
    }

    public void Start(TutorialInfoTBL.TYPE contents)
	{
		if ( !dicDatas.ContainsKey(contents) )
		{
			Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
			return;
		}

		// Reset is called before Start on every run, repeats included, and the sub-step index is
		// cleared as well.
		dicDatas[contents].Reset();
		dicDatas[contents].Start();

		CurrentTutorial = contents;
		CurrentTutorialSubIndex = 0;

        if (contents == TutorialInfoTBL.TYPE.Enchant)
        {
            LogSystem.OnSend_TutorialEnchant_Log(0);
        }
        else if (contents == TutorialInfoTBL.TYPE.Roaster)
        {
            LogSystem.OnSend_TutorialRoster_Log(0);
        }
        else if (contents == TutorialInfoTBL.TYPE.Training)
        {
            LogSystem.OnSend_TutorialTraining_Log(0);
        }
        else if (contents == TutorialInfoTBL.TYPE.InGame)
        {
            if (isEnterTeamCreate)
            {
                // While isEnterTeamCreate holds, the logged team number is the one picked in team
                // creation; otherwise it is the user's own team number.
                LogSystem.OnSend_TutorialPlay_Log(0, TeamCreateManager.Inst.teamNo);
            }
            else
            {
                LogSystem.OnSend_TutorialPlay_Log(0, Singleton<UserBase>.Inst.TeamNo);
            }
        }
    }
#endregion

#region __END__
    public void End(TutorialInfoTBL.TYPE contents, bool bSuccess = true)
	{
		if ( !dicDatas.ContainsKey(contents) )
		{
			Debug.LogErrorFormat("[ TUTORIAL ] NOT Start tutorial !! {0}", contents);
			return;
		}

		// SetEnd runs for every loaded type before any scene is chosen, and the current tutorial
		// goes back to NONE.
		dicDatas[contents].SetEnd(true);

		CurrentTutorial = TutorialInfoTBL.TYPE.NONE;

		if ( contents == TutorialInfoTBL.TYPE.InGame )
		{
            if ( isFullBuild )
            {
                // Full builds store the completion flag in PlayerPrefs and go back to the login
                // scene instead of team creation.
                PlayerPrefs.SetInt( "iosTutorialComplete", 1 );
                AppScene.Load(SceneType.LoginScene, true );

                // Completion is counted only on the first finish, so repeated runs cannot push
                // CompleteCount past MaxCount.
                if (!dicDatas[contents].bComplete)
                    ++CompleteCount;
                dicDatas[contents].bComplete = true;

                return;
            }

			// 팀 생성으로 진입인 경우
			if (this.isEnterTeamCreate)
			{
				// Scene argument 1 is used when a team number has already been chosen in team
				// creation, and 0 otherwise.
				if (0 < TeamCreateManager.Inst.teamNo)
					AppScene.Load(SceneType.TeamCreateScene, 1, false);
				else
					AppScene.Load(SceneType.TeamCreateScene, 0, false);
	
				if (!dicDatas[contents].bComplete)
					++CompleteCount;
				dicDatas[contents].bComplete = true;
	
				return;
			}
		}

		// Every non-in-game tutorial ends here. So does an in-game run when neither the full-build
		// nor the team-creation branch returned early.
		AppScene.Load(SceneType.OptionScene, 2, false);
	}

    public void ApplyComplete(int completeID)
    {
        // init runs first so that completion IDs can be applied even before the table was loaded.
        // IDs with no loaded tutorial are ignored.
        init();

        Tutorial data = Find((TutorialInfoTBL.TYPE)completeID);
        if (data == null)
        {
            return;
        }

        if (!data.bComplete)
        {
            ++CompleteCount;
        }

        data.bComplete = true;
    }

    public bool IsTutorial()
    {
        // True between Start and End, the only methods that set CurrentTutorial, until Clear
        // resets it.
        return ( CurrentTutorial != TutorialInfoTBL.TYPE.NONE );
    }
#endregion

#region __FIND__

    private Tutorial Find( TutorialInfoTBL.TYPE type )
    {
        Tutorial data = null;
        this.dicDatas.TryGetValue( type, out data );

        return( data );
    }
#endregion
}

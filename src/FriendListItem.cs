/*
 * Fills one draggable friend list row from a FriendData: name, team logo and color, nation flag,
 * online state, last-login text, relationship badge and versus-play buttons. Apply stores the data
 * and ends by calling Refresh, which also sets the send, receive and invite buttons. The button
 * callbacks pass the stored data or its index out through the public delegates.
 */
using System;
using UnityEngine;

public class FriendListItem : UIDragScrollView
{
	[Serializable]
	public class RelationshipLabelUI
	{
		[SerializeField] private GameObject rootUI;
		[SerializeField] private UILabel label_name;

		// background
		[SerializeField] private UISprite sprite_Icon;
		[SerializeField] private UISprite sprite_BG;
		
		//Function[ Apply(FriendData) ]
		public void Apply(FriendData _data)
		{
			FriendRelationshipData tbldata = Singleton<FriendRelationshipTBL>.Inst.GetData(_data.relationUID);
		    // A missing table row or a UID of 1 or less hides the badge.
		    if (tbldata == null || 1 >= tbldata.UID)
			{
			    UIUtil.SetActive(rootUI, false);
			    return;
			}

			UIUtil.SetActive(rootUI, true);
			UIUtil.SetLabel(label_name, tbldata.stringID);

			UIUtil.SetColor(sprite_BG, ContentsColorTBL.GetColor(tbldata.colorID));
			UIUtil.SetSprite(sprite_Icon, tbldata.friendIcon);
		}
	}

	[Serializable]
	public class VersusViewDummyGroupUI
	{
		[SerializeField] UIButton button_Detail;
		[SerializeField] UIButton button_Match;
		[SerializeField] UILabel label_name;

		//Function[ Apply(FriendData) ]
		public void Apply(FriendData friendData)
		{
			UIUtil.SetLabel(label_name, 972005);

			if (friendData == null)
			{
				UIUtil.SetActive(button_Detail, false);
				return;
			}

			this.Refresh(friendData);
		}

		//Function[ Refresh(FriendData) ]
		public void Refresh(FriendData friendData)
		{
			if (friendData != null)
			{
				UIUtil.SetActive(button_Detail, ((friendData.isVersusPlay == true && friendData.isOnline == true) ? true : false));

				if (friendData.isOnline == true)
				{
					button_Match.isEnabled = true;
					UIUtil.SetActive(button_Match, ((friendData.isVersusPlay == false) ? true : false));
				}
				else
				{
					button_Match.isEnabled = false;
				}
			}
		}
	}


	#region [Select Serialize Private Field] for personnel
	// DON'T CHANGE SCENE SERIALIZE PRIVATE FIELDS
	[SerializeField]	UILabel[] label;
	[SerializeField]	UILabel label_name;
	[SerializeField]	UILabel label_onoff;
	[SerializeField]	UISprite sprite_logo;
	[SerializeField]	UISprite sprite_nation;
	[SerializeField]	UISprite sprite_onoff;
	[SerializeField]	UIButton btn_send;
	[SerializeField]	UIButton btn_receive;
	[SerializeField]	UIButton btn_match;
	[SerializeField]	UIButton btn_invite;
	[SerializeField]    UISprite sprite_teamColor;
	[SerializeField]	RelationshipLabelUI relationshipUI;

	[SerializeField]	VersusViewDummyGroupUI uiDummy;
	#endregion

	public Action<int> match;
	public Action<FriendData> onSend;
	public Action<FriendData> onReceive;
	public Action<FriendData> onInvite;
    public Action<int, byte, bool> onUserLineupView;
    FriendData data;

	#region public - delegate
	public Action<int, byte> onClickVersusView;
	#endregion

	#region public methods

	/// <summary>
	/// Needs at least four entries in label; Apply overwrites label[0] with the online or
	/// last-login text.
	/// </summary>
	public void Awake()
	{
		UIUtil.SetLabel( label[0], 961004 );
		UIUtil.SetLabel( label[1], 961005 );
		UIUtil.SetLabel( label[2], 961006 );
		UIUtil.SetLabel( label[3], 970427 );
	}

	public void Apply( FriendData _data )
	{
		data = _data;
		
		// name
		UIUtil.SetLabel( label_name, data.friendName );

		// logo
		TeamListData tbldata = TeamListTBL.GetData( Manage.Utility.GetTeamIDFromTeamNO( data.friendTeamNo ) );
		if( tbldata != null )
		{
			UIUtil.SetSprite( Manage.Utility.GetTeamSymbolAtlas_64( sprite_logo ), tbldata.teamLogo_Temp01, true );
		}

        // nation
        if( Config.project == Config.ProjectType.CYVERA )
        {
            Manage.Utility.SetNationIcon( sprite_nation, data.nation );
        }
        else
        {
            sprite_nation.gameObject.SetActive( false );
        }

		// log in or out
		if( data.isOnline )
		{
			UIUtil.SetLabel( label_onoff, 910061 );
			sprite_onoff.spriteName = "BG_BLUE";

			UIUtil.SetLabel( label[0], 961004 );
		}
		else
		{
			UIUtil.SetLabel( label_onoff, 910062 );
			sprite_onoff.spriteName = "BG_BLACK";

			// Values below 24 are shown as is. From 24 up, the value is divided by 24 with integer
			// division, so 50 shows 2, up to 359 (359/24 = 14); from 360 a fixed string is used.
			if( data.elapsedLoginTime < 1 )
			{
				UIUtil.SetLabel( label[0], 961037 );
			}
			else if( data.elapsedLoginTime < 24 )
			{
				UIUtil.SetLabel( label[0], Manage.Utility.GetStringFormat( 912007, data.elapsedLoginTime.ToString() ) );
			}
			else if( data.elapsedLoginTime / 24 < 15 )
			{
				UIUtil.SetLabel( label[0], Manage.Utility.GetStringFormat( 929005, (data.elapsedLoginTime / 24).ToString() ) );
			}
			else
			{
				UIUtil.SetLabel( label[0], 961011 );
			}
		}

        // 팀 컬러
        sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)_data.friendTeamNo);

        //체계 라벨.
		this.relationshipUI.Apply(_data);

		//대전 라벨.
		this.uiDummy.Apply(_data);

		// 정보 갱신. ( 대전 )
		this.Refresh();

	}

	public void Refresh()
	{
		// 대전UI갱신 갱신.
		this.uiDummy.Refresh(this.data);

		// Invite is enabled only when the local player is in a club and the friend's club key is 0
		// or less.
		this.btn_receive.isEnabled  = data.isRecvOK;
		this.btn_send.isEnabled		= data.isSendOK;
		this.btn_invite.isEnabled	= ( Singleton<ClubManager>.Inst.isJoin && data.clubKey <= 0 ) ? true : false;
	}

	public void OnMatch()
	{
		match( data.friendIndex );
	}

	public void OnSend()
	{
		onSend( data );
	}

	public void OnReceive()
	{
		onReceive( data );
	}

	public void OnInvite()
	{
		if (onInvite != null)
			onInvite(data);
	}

    /// <summary>
    /// Passes true as the third argument, along with the friend's index and division.
    /// </summary>
    public void OnUserLineupView()
    {
        if (onUserLineupView != null && data != null)
            onUserLineupView(data.friendIndex, data.friendDivision, true);
    }

	#region Callback for showing detail

	// 상세 정보 팝업 콜백.
	public void OnClickVersusPlayDetailInfo()
	{
		if( this.onClickVersusView != null )
		{
			this.onClickVersusView( data.friendIndex, data.friendDivision );
		}
	}

	#endregion


	#endregion
}

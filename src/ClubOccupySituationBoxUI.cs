/*
 * Shows the occupy situation box: a scrollable row of field icons and a list of occupy users, both
 * built from pooled objects under their own UIGrid. The first Open activates the box, copies the
 * caller's Actions and builds the field row. The second Open and Refresh only update a box that
 * GetUI already returns: they rebuild the user list and either re-apply one field icon or rebuild
 * the whole row. Clicks on icons and list items come back through private callbacks that forward
 * to the copied Actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Club;

public class ClubOccupySituationBoxUI : UIBase
{
    #region EDITOR
    [UnityEngine.SerializeField] ClubBoxBaseLargeFrameUI        uiFrame;

    [UnityEngine.SerializeField] UIScrollView                sv_Field;
    [UnityEngine.SerializeField] UIGrid                       grid_Field;
    [UnityEngine.SerializeField] GameObjectPool                goPool_Field;
    [UnityEngine.SerializeField] GameObject                    goPrefab_Field;

    [UnityEngine.SerializeField] UIScrollView                sv_User;
    [UnityEngine.SerializeField] UIGrid                       grid_User;
    [UnityEngine.SerializeField] GameObjectPool                goPool_User;
    [UnityEngine.SerializeField] GameObject                    goPrefab_User;

    [UnityEngine.SerializeField] UILabel                        label_ChangeDesc;
    [UnityEngine.SerializeField] UILabel                        label_Desc;
    [UnityEngine.SerializeField] UILabel                        label_titleDesc;
    #endregion
    #region VARIABLES
    /// <summary>
    /// Field icons currently in the grid, kept so Adjust_Field can find an icon by fieldIdx without
    /// rebuilding the row.
    /// </summary>
    List<ClubOccupyFieldIconUI>             lstFieldItem;

    public bool                             isApply;
    /// <summary>
    /// Holds the caller's callbacks. Icons and list items are wired to this class's private
    /// forwarders, which read from it at click time.
    /// </summary>
    public Actions                          actions  = new Actions();

    #endregion
    #region STRUCT
    public class Actions    
    {
        public Action<int>                      onClickField;
        public Action<int, int>                 onClickRegist;
        public Action<ClubMemberControllMenuType, OccupyUser>      onControl;

        public void CopyTo( Actions _actions )
        {
            // Copies all three delegate references from _actions, replacing earlier ones,
            // including with null.
            onClickField                            = _actions.onClickField;
            onClickRegist                           = _actions.onClickRegist;
            onControl                               = _actions.onControl;
        }
    }

    #endregion
    #region STATIC

    //  open / close
    public static ClubOccupySituationBoxUI Open( List<OccupyField> fields, Actions actions, int titleID = 0 )
    {
        // ActiveUI brings up the box. Init runs after the actions are copied, and Apply_Field runs
        // after Init, since Init creates the pools and lstFieldItem that Apply_Field uses.
        ClubOccupySituationBoxUI instance            = MainUI.ActiveUI<ClubOccupySituationBoxUI>( UI.ClubOccupySituationBoxUI, new UIResc("Club/BoxUI/ClubOccupySituationBoxUI"), true );
        if( null != instance )
        {
            instance.actions.CopyTo( actions );

            instance.Init();
            instance.Apply_Field(fields);

            // A titleID of 0 or less keeps the frame's current title.
            if( 0 < titleID )
            {
                instance.ApplyTitle(titleID);
            }
        }
        return instance;
    }

    public static ClubOccupySituationBoxUI Open( List<OccupyUser> users, OccupyField field )
    {
        // GetUI is used instead of ActiveUI, so this overload and Refresh only work on a box that
        // is already present; when it returns null they return null and change nothing.
        ClubOccupySituationBoxUI instance            = MainUI.GetUI<ClubOccupySituationBoxUI>(UI.ClubOccupySituationBoxUI);
        if( null != instance )
        {
            instance.isApply = true;
            // Only the icon whose fieldIdx matches field is re-applied and marked selected; the
            // row itself is not rebuilt.
            instance.Adjust_Field( field );
            instance.Apply_User(users);
        }
        return instance;
    }

    public static ClubOccupySituationBoxUI Refresh( List<OccupyUser> users, int selectIdx )
    {
        ClubOccupySituationBoxUI instance            = MainUI.GetUI<ClubOccupySituationBoxUI>(UI.ClubOccupySituationBoxUI);
        if( null != instance )
        {
            instance.isApply = true;
            instance.Refresh_Field(selectIdx);
            instance.Apply_User(users);
        }
        return instance;
    }

    public static void Close()
    {
    }
    #endregion
    #region OVERRIDE
    public override void Init()
    {
        base.Init();
        if( null == goPool_Field )
        {
            // Pools are made from the prefabs only when none is assigned, which is also the case
            // after Clear sets them to null.
            goPool_Field = GameObjectPool.MakeComponent(this.gameObject, goPrefab_Field, 5, 2);
        }
        if( null == goPool_User )
        {
            goPool_User = GameObjectPool.MakeComponent(this.gameObject, goPrefab_User, 5, 2);
        }

        if( null == lstFieldItem ) 
        {
            lstFieldItem = new List<ClubOccupyFieldIconUI>();
        }
        
        UIUtil.SetLabel( label_ChangeDesc, 970641, null );      // 순서가 바뀝니다
        UIUtil.SetLabel( label_Desc, 970905, null );            // 포지션 변경은\n오픈될 필드로 변경할 수 있습니다.
    }

    public override void Clear()
    {
        base.Clear();

        goPool_Field        = null;
        goPool_User         = null;
    }

    public override bool Shuts()
    {
        // Closing goes through OnClose so the cancel sound plays, then true is returned.
        OnClose();
        return true;
    }
    #endregion

    public void ApplyTitle( int stringID )
    {
        if( null != uiFrame )
        {
            uiFrame.SetTitle( stringID );
        }
    }

    //  field
    public void ClearPool_Field()
    {
        // The grid is repositioned only when Remove reports success, but lstFieldItem is emptied
        // either way so it matches the empty grid.
        if( goPool_Field.Remove( grid_Field.gameObject ) )
            grid_Field.Reposition();

        lstFieldItem.Clear();
    }

    public void Apply_Field(List<OccupyField> fields)
    {
        // 내 필드 번호
        int selectIdx = GetMyField( fields );
        // GetMyField runs before the row is cleared, and its result is a position in fields, not a
        // fieldIdx.
        ClearPool_Field();
        SetList( fields, selectIdx );
    }

    void SetList( List<OccupyField> fields, int selectIdx )
    {
        for (int i = 0; i < fields.Count; i++)
        {
            if( null == fields[i] )
                continue;

            // i counts every entry, including skipped nulls, so selectIdx is matched against the
            // position in fields. The grid is repositioned after each added icon.
            AddItem(fields[i], i, selectIdx);
            if( null != grid_Field )
                grid_Field.Reposition();
        }

        // The scroll view is reset once, after all icons are added.
        if( null != sv_Field )
            sv_Field.ResetPosition();
    }

    void AddItem( OccupyField field, int idx, int selecIdx )
    {
        GameObject created      = goPool_Field.AddChild(grid_Field.gameObject);
        if( null != created )
        {
            ClubOccupyFieldIconUI field_icon      = created.GetComponent<ClubOccupyFieldIconUI>();
            if( null != field_icon )
            {
                // The callback is assigned before the selected icon's OnClickField is called
                // below.
                field_icon.onClickField             = OnClickField;
                field_icon.Apply(field, Singleton<ClubManager>.Inst.occupyMgr.state);
                field_icon.OnSelectUI(false);
                // Every icon starts deselected. Only the one at selecIdx has OnClickField called
                // as if pressed and is then marked selected.
                if( idx == selecIdx )
                {
                    field_icon.OnClickField();
                    field_icon.OnSelectUI(true);
                }
                lstFieldItem.Add( field_icon );
            }
        }
    }

    void Refresh_Field( int selectIdx )
    {
        ClearPool_Field();
        // The row is rebuilt from the club's own fields rather than a passed list. selectIdx is
        // 1-based here, so a Refresh with 2 selects the icon at position 1.
        SetList( Singleton<ClubManager>.Inst.occupyMgr.myClub.fields, selectIdx -1);
    }

    void Adjust_Field( OccupyField field )
    {
        if( null == lstFieldItem )
            return;

        if( null == field )
            return;

        for( int i = 0; i < lstFieldItem.Count; ++i )
        {
            if( null == lstFieldItem[i] )
                continue;

            // Icons that do not match keep their current selection state; only matching ones are
            // re-applied and selected.
            if( lstFieldItem[i].fieldIdx == field.fieldIdx )
            {
                lstFieldItem[i].Apply( field, Singleton<ClubManager>.Inst.occupyMgr.state );
                lstFieldItem[i].OnSelectUI(true);
            }
        }
    }


    // user
    public void ClearPool_Users()
    {
        // No list of user items is kept, unlike the field row, so clearing only empties the pool
        // under grid_User.
        if( goPool_User.Remove( grid_User.gameObject ) )
            grid_User.Reposition();
    }

    public void Apply_User(List<OccupyUser> users)
    {
        ClearPool_Users();
        SetList(users);
    }

    void SetList(List<OccupyUser> users)
    {
        // Null users are skipped. Each remaining user gets one pooled list item, and the grid is
        // repositioned after each one.
        for( int i = 0; i < users.Count; i++ )
        {
            if( null == users[i] )
                continue;

            AddItem( users[i] );
            if( null != grid_User )
                grid_User.Reposition();
        }

        if( null != sv_User )
            sv_User.ResetPosition();
    }

    void AddItem( OccupyUser user )
    {
        GameObject created              = goPool_User.AddChild(grid_User.gameObject);
        if( null != created )
        {
            ClubOccupySituationUserListItemUI player_icon     = created.GetComponent<ClubOccupySituationUserListItemUI>();
            if( null != player_icon )
            {
                // Each item keeps the user it was applied with, so its register and control clicks
                // report that user's data back through these callbacks.
                player_icon.Apply( user );
                player_icon.onClickRegist       = OnClickRegist;
                player_icon.onControl           = OnControl;
            }
        }
    }

    int GetMyField( List<OccupyField> fields )
    {
        // Defaults to position 0 when no field is joined. For each joined field, res becomes
        // fieldIdx - 1, so the last joined one wins. With fieldIdx 1, 2, 3 and only the second
        // field joined, the result is 1.
        int res = 0;
        for( int i = 0; i < fields.Count; ++i )
        {
            if( null == fields[i] )
                continue;
            if( fields[i].isJoin )
            {
                res                         = fields[i].fieldIdx - 1;
            }
        }
        return res;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Only hides the box; the pools and their items stay in place until the next Open rebuilds
        // them.
        SetActive(false);
    }


    void SetBox()
    {
        // 포지션 변경
        if( null != uiFrame )
        {
            uiFrame.SetTitle( 970614 );
        }
    }


    void StartTween()
    {
    }

    public void OnFinishTween()
    {

        // Closes the box when its tween finishes.
        OnClose();
        if( null != uiFrame )
        {

        }
    }
    #region CALLBACK
    // delegate callback.
    private void OnClickRegist( int fieldIdx, int slotIdx )
    {
        // Each forwarder reads actions when the click happens, so actions copied by a later Open
        // also apply to items that are already built.
        if( null != actions.onClickRegist )
            actions.onClickRegist( fieldIdx, slotIdx );
    }
    void OnControl( ClubMemberControllMenuType type, Club.OccupyUser user )
    {
        if( null != actions.onControl )
            actions.onControl( type, user );
    }
    void OnClickField( int fieldIdx )
    {
        if( null != actions.onClickField )
            actions.onClickField( fieldIdx );
    }
    #endregion
}

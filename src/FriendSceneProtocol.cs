/*
 * Handles the FriendScene's traffic: Initialize binds the scene and registers OnRecvMessage as the
 * network receive callback, and Destroy points that callback back at GlobalProtocol, so the two
 * calls must be paired. Each Send method only forwards to GProtocol. OnRecvMessage passes each
 * friend reply to a handler that reads it through GProtocol, reports a failure and then refreshes
 * the scene. Any type not listed falls through to GlobalProtocol.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

/// <summary>
/// Friend Scene에 대한 프로토콜 관리자: friend list, search, requests, friendship point gifts and
/// the friendship reward. Answers not handled here go to GlobalProtocol.
/// </summary>
public class FriendSceneProtocol : IProtocol
{
    /// <summary>
    /// Null before a successful Initialize and after Destroy; every handler that touches the screen
    /// checks it first.
    /// </summary>
    FriendScene scene { get; set; }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    /// <summary>
    /// Null unless the scene's current sub-scene is a FriendListScene, so gift results reach the
    /// list only while it is showing.
    /// </summary>
    FriendListScene listScene { get { return scene != null ? scene.sceneMgr.currentScene as FriendListScene : null; } }

    #region IProtocol
    public bool Initialize(IScene obj)
    {
        scene = obj as FriendScene;
        // The cast yields null for any other scene type, and initialization then fails without
        // registering the callback.
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] Friend scene object failed!");
            return false;
        }

        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        scene = null;

        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
    #endregion

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_FRIEND_LIST:           OnRecv_A_FRIEND_LIST(reader); break;
            case PROTOCOL_TYPE.A_FRIEND_SEARCH:         OnRecv_A_FRIEND_SEARCH(reader); break;
            // GlobalProtocol handles the request reply in full; this case only adds the screen
            // refresh.
            case PROTOCOL_TYPE.A_FRIEND_REQUEST:        GlobalProtocol.OnRecvMessage(pType, reader); if (null != scene) scene.Refresh(); break;
            // The out FriendData values are discarded; only the Result goes on to
            // OnRecv_FriendChange.
            case PROTOCOL_TYPE.A_FRIEND_CONFIRM:        OnRecv_FriendChange(GProtocol.OnRecv_A_FRIEND_CONFIRM(reader, out FriendData confirmed)); break;
            case PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL: OnRecv_FriendChange(GProtocol.OnRecv_A_FRIEND_REQUEST_CANCEL(reader, out FriendData cancelled)); break;
            case PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY:   OnRecv_FriendChange(GProtocol.OnRecv_A_FRIEND_REQUEST_DENY(reader, out FriendData denied)); break;
            // After a delete, the box returned by UserLineupViewBoxUI.Refresh is closed when there
            // is one.
            case PROTOCOL_TYPE.A_FRIEND_DELETE:         OnRecv_FriendChange(GProtocol.OnRecv_A_FRIEND_DELETE(reader, out FriendData deleted)); UserLineupViewBoxUI.Refresh()?.OnClose(); break;
            case PROTOCOL_TYPE.E_FRIEND_REQUEST:        OnRecv_FriendChange(GProtocol.OnRecv_E_FRIEND_REQUEST(reader)); break;
            case PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE:   OnRecv_A_FRIEND_SEND_MILEAGE(reader); break;
            case PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE:   OnRecv_A_FRIEND_RECV_MILEAGE(reader); break;
            case PROTOCOL_TYPE.A_FRIEND_REWARD:         OnRecv_A_FRIEND_REWARD(reader); break;
            case PROTOCOL_TYPE.A_CLUB_INVITE_SEND:      OnRecv_A_CLUB_INVITE_SEND(reader); break;
            default:                                    GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    #region Send
    public void OnSend_R_FRIEND_LIST()
    {
        GProtocol.OnSend_R_FRIEND_LIST();
    }

    public void OnSend_R_FRIEND_SEARCH(string name)
    {
        GProtocol.OnSend_R_FRIEND_SEARCH(name);
    }

    public void OnSend_R_FRIEND_REQUEST(string name)
    {
        GProtocol.OnSend_R_FRIEND_REQUEST(name);
    }

    public void OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
    {
        GProtocol.OnSend_R_FRIEND_CONFIRM(friendDivision, friendIndex);
    }

    public void OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDivision, int friendIndex)
    {
        GProtocol.OnSend_R_FRIEND_REQUEST_CANCEL(friendDivision, friendIndex);
    }

    public void OnSend_R_FRIEND_REQUEST_DENY(byte friendDivision, int friendIndex)
    {
        GProtocol.OnSend_R_FRIEND_REQUEST_DENY(friendDivision, friendIndex);
    }

    public void OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
    {
        GProtocol.OnSend_R_FRIEND_SEND_MILEAGE(lstData);
    }

    public void OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
    {
        GProtocol.OnSend_R_FRIEND_RECV_MILEAGE(lstData);
    }

    public void OnSend_R_FRIEND_REWARD()
    {
        GProtocol.OnSend_R_FRIEND_REWARD();
    }

    public void OnSend_R_CLUB_INVITE_SEND(string friendName)
    {
        GProtocol.OnSend_R_CLUB_INVITE_SEND(friendName);
    }
    #endregion

    #region Receive
    void OnRecv_A_FRIEND_LIST(PacketRead reader)
    {
        // A failed list reply shows nothing and leaves the screen as it is.
        Result ret = GProtocol.OnRecv_A_FRIEND_LIST(reader);
        if (ret.isOK && null != scene)
        {
            scene.Refresh();
        }
    }

    void OnRecv_A_FRIEND_SEARCH(PacketRead reader)
    {
        string name = string.Empty;
        Result ret = GProtocol.OnRecv_A_FRIEND_SEARCH(reader, ref name);
        // Tested before isOK so that this refusal gets its own message rather than the generic
        // one.
        if (ret.server == 5)
        {
            // No such team: the friend answers' refusal 5 (DataGlobalProtocol), told with its message.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961019));
        }
        else if (!ret.isOK)
        {
            Debug.LogWarningFormat("[FRIEND] search {0} : {1}", name, ret);
            // The generic failure message formats the server code into string 970093, as the other
            // handlers do.
            MessageUI.Active(Manage.Utility.GetStringFormat(970093, ret.server), -1, true, false, null, true);
        }
        else if (null != scene)
        {
            // The team found shows first in the recommend tab, once (a team recommended already moves
            // up); its request button asks it by name.
            FriendList recommends = Singleton<FriendManager>.Inst.GetFriends(FriendType.Recommend);
            // For example, a search for a name already at index 3 of the recommend list moves that
            // entry to index 0. An unknown name gets a new FriendData carrying only the name,
            // inserted at index 0.
            FriendData found = recommends.friends.Find(f => f.friendName == name) ?? new FriendData { friendName = name };
            recommends.friends.Remove(found);
            recommends.friends.Insert(0, found);
            // The relation tab is selected before its UI is looked up; the cast yields null for
            // any other UI, and then the recommend toggle is skipped.
            scene.StateChange(FriendSubScene.Type.relation);
            FriendRelationSceneUI ui = scene.sceneUI.ActiveUI(FriendSubScene.Type.relation) as FriendRelationSceneUI;
            if (null != ui) ui.OnToggleRecommand();
        }
        // Runs on every outcome, including a failed search.
        if (null != scene)
        {
            scene.Refresh();
        }
    }

    /// <summary>A confirm, cancel or deny changed the lists: the screen shows them again.</summary>
    void OnRecv_FriendChange(Result ret)
    {
        // A failure is reported, but the refresh below still runs.
        if (!ret.isOK)
        {
            Debug.LogWarningFormat("[FRIEND] {0}", ret);
            MessageUI.Active(Manage.Utility.GetStringFormat(970093, ret.server), -1, true, false, null, true);
        }
        if (null != scene)
        {
            scene.Refresh();
        }
    }

    void OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader)
    {
        FriendsGiftInfo giftInfo;
        Result ret = GProtocol.OnRecv_A_FRIEND_SEND_MILEAGE(reader, out giftInfo);
        if (ret.isOK)
        {
            // Stored only on success; a failed reply leaves the held points unchanged.
            Singleton<FriendManager>.Inst.SetFriendShipPoint(giftInfo.remainFriendShipPoint);   // the points after the gifts sent
        }
        // Both branches need listScene. With another sub-scene showing, only the points and the
        // mileage refresh are updated.
        if (ret.isOK && null != listScene && giftInfo.friends.Count == 0)
        {
            // None could be sent (each was sent today already): told as OnSendAll tells it.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961030), null, null);
        }
        else if (ret.isOK && null != listScene)
        {
            listScene.ReceiveSendMileage(giftInfo.friends, giftInfo.giftCount);
        }
        if (null != scene)
        {
            // The mileage display refreshes even when the reply failed.
            scene.RefreshMileage();
        }
    }

    void OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader)
    {
        FriendsGiftInfo giftInfo;
        Result ret = GProtocol.OnRecv_A_FRIEND_RECV_MILEAGE(reader, out giftInfo);
        if (ret.isOK)
        {
            Singleton<FriendManager>.Inst.SetFriendShipPoint(giftInfo.remainFriendShipPoint);   // the points after the gifts taken
        }
        if (ret.isOK && null != listScene)
        {
            listScene.ReceiveMileage(giftInfo.friends, giftInfo.giftCount);
        }
        if (null != scene)
        {
            scene.RefreshMileage();
        }
    }

    void OnRecv_A_FRIEND_REWARD(PacketRead reader)
    {
        // Start at 0 and are filled through ref by GProtocol.
        int itemUID = 0, itemCount = 0, remainPoint = 0, nextRewardUID = 0;
        Result ret = GProtocol.OnRecv_A_FRIEND_REWARD(reader, ref itemUID, ref itemCount, ref remainPoint, ref nextRewardUID);
        if (!ret.isOK)
        {
            Debug.LogWarningFormat("[FRIEND] reward : {0}", ret);
            MessageUI.Active(Manage.Utility.GetStringFormat(970093, ret.server), -1, true, false, null, true);
        }
        else
        {
            // the reply carries the reward, not the money held: the top bar adds it, as a season's reward
            UserBase userBase = Singleton<UserBase>.Inst;
            userBase.InitPrevExchange();
            // For example, a reward item of the GameMoney category with count 500 adds 500 through
            // Point_Add. Items of other categories change no balance here and only open the
            // dialog.
            ITEM_EFFECT_CATEGORY category = Manage.Utility.GetItemCategoryByID(itemUID);
            if (category == ITEM_EFFECT_CATEGORY.GameMoney) userBase.Point_Add(itemCount);
            else if (category == ITEM_EFFECT_CATEGORY.Cash) userBase.Cash_Add(itemCount);
            MainTopUI.RefreshMyMoney();
            MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, itemUID, itemCount, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(952003));
        }
        if (null != scene)
        {
            scene.Refresh();
        }
    }

    void OnRecv_A_CLUB_INVITE_SEND(PacketRead reader)
    {
        string friendName;
        Result ret = GProtocol.OnRecv_A_CLUB_INVITE_SEND(reader, out friendName);
        // A failed club invite is only logged, with no message to the user and no refresh.
        if (!ret.isOK)
        {
            Debug.LogWarningFormat("[FRIEND] club invite {0} : {1}", friendName, ret);
        }
    }
    #endregion
}

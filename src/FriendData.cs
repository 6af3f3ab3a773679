/// <summary>
/// Holds one friend entry as received. Write-only byte setters turn protocol flags into bools or a
/// versus type, and two static comparisons sort friend lists. Only the value 1 counts as true; any
/// other byte sets false, and for btVersusType any value but 1 selects Simul.
/// </summary>
public class FriendData
{
    public int regIndex;
    public int friendTeamNo;
    public int friendIndex;
    public byte friendDivision;
    public string friendName;
    public int elapsedLoginTime;
    public bool isSendOK;
    public bool isRecvOK;
    public bool isOnline;
    public bool isVersusPlay;
    public FriendVersusType versusType;
    public int nation;
    public int clubKey;
    public byte relationUID;
    public ExpireTimer expireTime;

    public int nExpireTime
    {
        set
        {
            expireTime.Active(value);
        }
    }

    public byte btSendOK
    {
        set
        {
            isSendOK = (value == 1) ? true : false;
        }
    }

    public byte btRecvOK
    {
        set
        {
            isRecvOK = (value == 1) ? true : false;
        }
    }

    public byte btOnline
    {
        set
        {
            isOnline = (value == 1) ? true : false;
        }
    }

    public byte btVersusPlay
    {
        set
        {
            isVersusPlay = (value == 1) ? true : false;
        }
    }

    public byte btVersusType
    {
        set
        {
            versusType = (value == 1) ? FriendVersusType.Action : FriendVersusType.Simul;
        }
    }

    public static int CompareByAdded(FriendData left, FriendData right)
    {
        // Ascending by regIndex: the smaller value sorts first.
        if (left.regIndex > right.regIndex)
            return 1;
        else if (left.regIndex < right.regIndex)
            return -1;
        else
            return 0;
    }

    // 당연히 접속중인 친구들이 먼저, 접속중이지 않은 친구들은 최근 접속이 먼저!
    public static int CompareByLogin(FriendData left, FriendData right)
    {
        if (!left.isOnline && right.isOnline)
            return 1;
        else if (left.isOnline && !right.isOnline)
            return -1;
        else if (left.elapsedLoginTime > right.elapsedLoginTime)
            return 1;
        else if (left.elapsedLoginTime < right.elapsedLoginTime)
            return -1;
        else
            return 0;
    }
}

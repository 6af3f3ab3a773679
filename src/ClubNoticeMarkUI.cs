using UnityEngine;

/// <summary>
/// The club badge on a club menu button; it shows while its club notice type is on.
/// </summary>
public class ClubNoticeMarkUI : MonoBehaviour, INoticeMark
{
    [SerializeField]
    ClubNoticeType eType = ClubNoticeType.None;

    public NoticeMarkType markType { get { return NoticeMarkType.Club; } }

    void Start()
    {
        Refresh();
    }

    void OnDestroy()
    {
        Singleton<NoticeMarkManager>.Inst.DeleteNoticeMarkUI(this);
    }

    public void SetType(ClubNoticeType type)
    {
        eType = type;
        Refresh();
    }

    public void Refresh()
    {
        Singleton<NoticeMarkManager>.Inst.AddNoticeMarkUI(this);
        gameObject.SetActive(eType != ClubNoticeType.None && Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(eType));
    }
}

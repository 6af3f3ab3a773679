/*
 * Badge object that stays visible only while NoticeMarkManager reports its NoticeType as active.
 * It registers with the manager in Start and unregisters in OnDestroy. Refresh repeats the
 * registration and reapplies the state.
 */
using UnityEngine;

public class NoticeMarkUI : MonoBehaviour, INoticeMark
{
	[SerializeField]
	NoticeType eType = NoticeType.None;

	public NoticeType Notice { get { return eType; } }

	public NoticeMarkType markType { get { return NoticeMarkType.Main; } }

    void Start()
    {
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(eType));
        }
    }

    void OnDestroy()
    {
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.DeleteNoticeMarkUI(this);
        }
    }

    public void Refresh()
    {
        if (Singleton<NoticeMarkManager>.Inst != null)
        {
            Singleton<NoticeMarkManager>.Inst.AddNoticeMarkUI(this);
            gameObject.SetActive(Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(eType));
        }
    }

	/// <summary>
	/// Changes only the type; visibility follows the new type after the next Refresh.
	/// </summary>
	public void SetType(NoticeType type)
	{
		eType = type;
	}
}

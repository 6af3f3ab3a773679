using System.Collections.Generic;

/// <summary>
/// Queue of club notice lines (news feed, club events) shown on the lobby bottom bar.
/// </summary>
public class ClubNoticeManager : Singleton<ClubNoticeManager>
{
    private readonly Queue<string> queue = new Queue<string>();

    public void Add(string msg)
    {
        if (!string.IsNullOrEmpty(msg)) queue.Enqueue(msg);
    }

    public string Get()
    {
        return queue.Count > 0 ? queue.Dequeue() : null;
    }

    public void Clear()
    {
        queue.Clear();
    }

    public void Update()
    {
    }
}

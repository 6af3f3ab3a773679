using System.Collections.Generic;

/// <summary>
/// Queue of broadcast lines shown one at a time on the lobby bottom bar. An urgent line (a notice
/// from the server) goes before the others.
/// </summary>
public class BroadCastManager : Singleton<BroadCastManager>
{
    private const int MaxCount = 20;
    private readonly LinkedList<string> queue = new LinkedList<string>();

    public void AddBroadCast(string msg, bool isFirst)
    {
        if (string.IsNullOrEmpty(msg)) return;
        if (isFirst) queue.AddFirst(msg);
        else queue.AddLast(msg);
        // The oldest ordinary lines are dropped when too many pile up.
        while (queue.Count > MaxCount) queue.RemoveLast();
    }

    /// <summary>The next line to show, taken off the queue; null when none is waiting.</summary>
    public string GetBroadCast()
    {
        if (queue.Count == 0) return null;
        string msg = queue.First.Value;
        queue.RemoveFirst();
        return msg;
    }

    public void Clear()
    {
        queue.Clear();
    }

    public void Update()
    {
    }
}

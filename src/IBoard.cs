/// <summary>
/// A clipboard of the platform: UniClipboard reads and writes text through it.
/// </summary>
public interface IBoard
{
    void SetText(string str);
    string GetText();
}

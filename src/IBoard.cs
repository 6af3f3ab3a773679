public interface IBoard
{
    void SetText(string str);
    string GetText();
}

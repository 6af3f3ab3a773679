using UnityEngine;

public class UniClipboard
{

    private static IBoard _board;

    public UniClipboard ()
    {
    }

    private static IBoard board {
        get{ 
            if (_board == null) {
                #if UNITY_EDITOR
                _board = new EditorBoard ();
                #elif UNITY_ANDROID
                _board = new AndroidBoard ();
                #else
                _board = new EditorBoard ();
                #endif
            }
            return _board;
        }
    }

    public static void SetText (string str)
    {
        Debug.Log("SetText");
        board.SetText (str);
    }

    public static string GetText ()
    {
        return board.GetText ();
    }

}

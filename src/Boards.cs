/*
 * Clipboard backends behind IBoard: EditorBoard reads and writes GUIUtility.systemCopyBuffer, and
 * AndroidBoard logs the text it sets and forwards setText and getText as static calls on a Java
 * class.
 */
using UnityEngine;

internal class EditorBoard : IBoard
{
		public EditorBoard ()
		{
		}

		public void SetText (string str)
		{
				GUIUtility.systemCopyBuffer = str;
		}

		public string GetText ()
		{
				return GUIUtility.systemCopyBuffer;
		}
}

internal class AndroidBoard : IBoard
{

    AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");

    public AndroidBoard ()
    {
    }

    public void SetText (string str)
    {
        Debug.Log ("Set Text At AndroidBoard: " + str);
        cb.CallStatic ("setText", str);
    }

    public string GetText ()
    {
        return cb.CallStatic<string> ("getText");
    }
}

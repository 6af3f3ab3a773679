/*
 * Holds the state for one code-entry round: a random four-digit code, a random order of the digits
 * 0–9 for the keypad, and the four digits the user has typed. Apply must run before IsEqualSelNo,
 * since the comparison reads listMacroNo by position.
 */
using System.Collections.Generic;

public class MacroCheckData
{
    #region Value

    public string[] userSelNo = new string[4];
    public string[] checkSelNo = new string[4];
    public List<int> listSelectNo = new List<int>();
    public List<string> listSelectName = new List<string>();
    public List<string> listMacroNo = new List<string>();

    private List<int> listPrevNo = new List<int>();
    private List<string> listPrevName = new List<string>();
    /// <summary>
    /// padInt and padString are parallel, so a key's number and its label are the same digit.
    /// </summary>
    private int[] padInt = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
    private string[] padString = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

    #endregion Value

    #region Function

    public void Apply()
    {
        SetRandomPadNo();
        SetMacroCheckNo();
    }

    public void Reset()
    {
        for (int i = 0; i < userSelNo.Length; ++i)
            userSelNo[i] = null;
    }

    public void SetUserSelNo(int index, string userSelNo)
    {
        if (4 < index)
            return;

        this.userSelNo[index] = userSelNo;
    }

    public bool IsEqualSelNo()
    {
        for (int i = 0; i < userSelNo.Length; ++i)
        {
            // Case-insensitive comparison under the current culture; an unfilled slot is null and
            // does not match a digit string.
            if (!string.Equals(listMacroNo[i], userSelNo[i], System.StringComparison.CurrentCultureIgnoreCase))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Refills the working lists with all ten digits before each draw, since the draws below remove
    /// from them.
    /// </summary>
    private void SetPadInfo()
    {
        listPrevName.Clear();
        listPrevNo.Clear();

        for (int i = 0; i < padString.Length; ++i)
        {
            listPrevName.Add(padString[i]);
            listPrevNo.Add(padInt[i]);
        }
    }

    /// <summary>
    /// Draws without replacement: each pass picks a random remaining digit and removes it, so the
    /// ten keys get a permutation of 0–9.
    /// </summary>
    private void SetRandomPadNo()
    {
        SetPadInfo();
        listSelectName.Clear();
        listSelectNo.Clear();

        for (int i = 0; i < padString.Length; ++i)
        {
            int rand = UnityEngine.Random.Range(0, listPrevName.Count);

            string label = listPrevName[rand];
            listSelectName.Add(label);

            int padNo = listPrevNo[rand];
            listSelectNo.Add(padNo);

            listPrevName.Remove(listPrevName[rand]);
            listPrevNo.Remove(listPrevNo[rand]);
        }
    }

    /// <summary>
    /// Picks four digits the same way, so the code has no repeated digit; one draw might give 3, 8,
    /// 0, 5.
    /// </summary>
    private void SetMacroCheckNo()
    {
        SetPadInfo();
        listMacroNo.Clear();

        for (int i = 0; i < checkSelNo.Length; ++i)
        {
            int rand = UnityEngine.Random.Range(0, listPrevName.Count);

            string label = listPrevName[rand];
            listMacroNo.Add(label);
            checkSelNo[i] = label;

            listPrevName.Remove(listPrevName[rand]);
        }
    }

    #endregion Function
}

/*
 * Loads player kind rows into a dictionary for lookup by kindID and a parallel list that keeps
 * kindIDs in file order. Each row carries IDs, asset names and four LabelOptionInfo blocks for the
 * front, back, small and list-item labels. GetKindData is the shared lookup. The name and piece
 * helpers call it and fall back to "-" or 0 when it returns null, after it has logged the miss.
 * Destroy clears both collections together so they stay in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// effectSpacing and spacing are not set by LoadData, so rows from this table keep Vector2's
/// default zero value for both.
/// </summary>
[Serializable]
public class LabelOptionInfo
{
    public int nameColorID;
    public int effectOption;
    public int effColorID;
    public Vector2 effectSpacing;

    public bool isGradation;
    public int topGradationColorID;
    public int botGradationColorID;
    public Vector2 spacing;
}

[Serializable]
public class PlayerDefineKindData
{    
    public int kindID;
    public int pieceItemID;
    public int stringID;
    public string dummyName;
    public int teamDeckYearJoker;
    public int teamDeckTeamJoker;

    public string szYearIconLarge;
    public string szYearIconSmall;
    public string szLargeBottomBar;
    public string szSmallBottomBar;
    public string frontKindDeco;
    public string smallKindDeco;
    public string backKindDeco;

    public string frontBG;
    public string smallBG;
    public string backBG;
    public string frontEffectPrefab;
    public string smallEffectPrefab;

    public LabelOptionInfo frontLabel;
    public LabelOptionInfo backLabel;
    public LabelOptionInfo smallLabel;
    public LabelOptionInfo listItemLabel;

    public bool isPlayerSign;
    public int emblemID;
    
    /// <summary>
    /// Both joker flags are true only when their column held a value above zero.
    /// </summary>
    public bool isYearJoker
    {
        get { return 0 < teamDeckYearJoker; }
    }

    public bool isTeamJoker
    {
        get { return 0 < teamDeckTeamJoker; }
    }
}

public class PlayerDefineKindTBL : Singleton<PlayerDefineKindTBL>, ITable
{
    Dictionary<int, PlayerDefineKindData> dicData = new Dictionary<int, PlayerDefineKindData>();
    /// <summary>
    /// Holds kindIDs in the order the rows were read, for GetAllKindID. It is filled alongside
    /// dicData, so the two hold the same IDs.
    /// </summary>
    List<int> lstKindIDs = new List<int>();

    public override string ToString()
    {
        return string.Format("PlayerDefineKindTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineKindTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
        lstKindIDs.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) return false;

        string[] result = null;
        while (reader.ReadLine(out result))
        {
            PlayerDefineKindData data = new PlayerDefineKindData();
            int i = 0;

            // Row layout: 18 leading ID and asset columns, then four label blocks of six columns,
            // then the sign flag and emblemID, for 44 columns in all.
            data.kindID = int.Parse(result[i++]);
            data.pieceItemID = int.Parse(result[i++]);
            data.stringID = int.Parse(result[i++]);
            data.dummyName = result[i++];
            data.teamDeckYearJoker = int.Parse(result[i++]);
            data.teamDeckTeamJoker = int.Parse(result[i++]);
            data.szYearIconLarge = result[i++];
            data.szYearIconSmall = result[i++];
            data.szLargeBottomBar = result[i++];
            data.szSmallBottomBar = result[i++];

            data.frontKindDeco = result[i++];
            data.smallKindDeco = result[i++];
            data.backKindDeco = result[i++];
            data.frontBG = result[i++];
            data.smallBG = result[i++];
            data.backBG = result[i++];
            data.frontEffectPrefab = result[i++];
            data.smallEffectPrefab = result[i++];

            data.frontLabel = new LabelOptionInfo();
            // Each label block reads name color, effect option, effect color, gradation flag, top
            // gradation color and bottom gradation color. The four blocks must appear in front,
            // back, small, list-item order.
            data.frontLabel.nameColorID = int.Parse(result[i++]);
            data.frontLabel.effectOption = int.Parse(result[i++]);
            data.frontLabel.effColorID = int.Parse(result[i++]);
            // The gradation flag is on only for values above zero, the same rule used for
            // isPlayerSign.
            data.frontLabel.isGradation = 0 < int.Parse(result[i++]);
            data.frontLabel.topGradationColorID = int.Parse(result[i++]);
            data.frontLabel.botGradationColorID = int.Parse(result[i++]);

            data.backLabel = new LabelOptionInfo();
            data.backLabel.nameColorID = int.Parse(result[i++]);
            data.backLabel.effectOption = int.Parse(result[i++]);
            data.backLabel.effColorID = int.Parse(result[i++]);
            data.backLabel.isGradation = 0 < int.Parse(result[i++]);
            data.backLabel.topGradationColorID = int.Parse(result[i++]);
            data.backLabel.botGradationColorID = int.Parse(result[i++]);

            data.smallLabel = new LabelOptionInfo();
            data.smallLabel.nameColorID = int.Parse(result[i++]);
            data.smallLabel.effectOption = int.Parse(result[i++]);
            data.smallLabel.effColorID = int.Parse(result[i++]);
            data.smallLabel.isGradation = 0 < int.Parse(result[i++]);
            data.smallLabel.topGradationColorID = int.Parse(result[i++]);
            data.smallLabel.botGradationColorID = int.Parse(result[i++]);

            data.listItemLabel = new LabelOptionInfo();
            data.listItemLabel.nameColorID = int.Parse(result[i++]);
            data.listItemLabel.effectOption = int.Parse(result[i++]);
            data.listItemLabel.effColorID = int.Parse(result[i++]);
            data.listItemLabel.isGradation = 0 < int.Parse(result[i++]);
            data.listItemLabel.topGradationColorID = int.Parse(result[i++]);
            data.listItemLabel.botGradationColorID = int.Parse(result[i++]);

            data.isPlayerSign = 0 < int.Parse(result[i++]);
            data.emblemID = int.Parse(result[i++]);

            // The dictionary add comes first, so a duplicate kindID throws before the list gets a
            // second copy of that ID.
            dicData.Add(data.kindID, data);
            lstKindIDs.Add(data.kindID);
        }

        reader.Close();
        return true;
    }

    public static PlayerDefineKindData GetKindData(int nID)
    {
        PlayerDefineKindData data = null;
        if (!Singleton<PlayerDefineKindTBL>.Inst.dicData.TryGetValue(nID, out data))
            Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<PlayerDefineKindTBL>.Inst.ToString(), nID);
        return data;
    }

    /// <summary>
    /// An unknown ID gives "-". Otherwise the text comes from Manage.Utility.GetString for the
    /// row's stringID.
    /// </summary>
    public static string GetKindNameKor(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);
        return null == data ? "-" : Manage.Utility.GetString(data.stringID);
    }

    /// <summary>
    /// Returns dummyName exactly as stored, or "-" for an unknown ID.
    /// </summary>
    public static string GetKindNameEng(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);
        return null == data ? "-" : data.dummyName;
    }

    /// <summary>
    /// Returns 0 for an unknown ID, so callers cannot tell a missing kind from a stored piece item
    /// ID of 0.
    /// </summary>
    public static int GetPieceItemID(int nID)
    {
        PlayerDefineKindData data = GetKindData(nID);
        return null == data ? 0 : data.pieceItemID;
    }

    /// <summary>
    /// Returns the live list in file order, so changes by callers alter the table.
    /// </summary>
    public static List<int> GetAllKindID()
    {
        return Singleton<PlayerDefineKindTBL>.Inst.lstKindIDs;
    }
}

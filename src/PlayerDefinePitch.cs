/// <summary>
/// A pitch (PlayerDefinePitchTBL row): its detail type, names, and how often it is thrown in a
/// turn for each pitch-count band.
/// </summary>
public class PlayerDefinePitch
{
    public enum PitchDetailType
    {
        Pitch1_4FB = 1,
        Pitch2_CUT = 2,
        Pitch3_SLD = 3,
        Pitch4_CRV = 4,
        Pitch5_FRK = 5,
        Pitch6_SNK = 6,
        Pitch7_2FB = 7,
        Pitch8_CHG = 8,
        Pitch9_SLV = 9,
        Pitch10_K_CRV = 10,
        Pitch11_S_CRV = 11,
        Pitch12_SPL = 12,
        Pitch13_SCR = 13,
        Pitch14_KNU = 14,
        Pitch15_C_CHU = 15,
        Max,
    }

    public int pitchID;
    public PitchDetailType pitchDetailID;
    public int stringID;
    public int commonStrID;
    public byte pitchTurn;
    public byte pitchTurnCount4055;
    public byte pitchTurnCount5670;
    public byte pitchTurnCount7185;
    public byte pitchTurnCount86100;
    public byte pitchTurnCount101120;
    public byte pitchTurnCount121150;
}

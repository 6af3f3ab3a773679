using UnityEngine;

//====================================================================================================
// Summary   : 각종 설정 값 같은 system 관련 정의 TBL
//====================================================================================================
public static class SystemDefine
{
    public static bool nmSecurityDetection_ServerSide;
    public static bool nmSecurityDetection_NotFoundNMCert;
    public static bool nmSecurityDetection_Hacktool;
    public static bool nmSecurityDetection_SpeedHack;
    public static bool nmSecurityDetection_VM;
    public static bool nmSecurityDetection_Memory;
    public static bool nmSecurityDetection_ClientSide;

    /// <summary>
    /// These defaults apply until SystemDefineTBL loads, and they stay if its row is short.
    /// </summary>
    public static float NetworkLatencyTime = 20f;          // 통신 지연 대기 시간(초) [10~60 MAX]
    public static float SeasonAutoStartDelay = 2f;          // "다음 경기" 자동 호출 시간(초) [0.1~10 MAX]
    public static float SeasonAutoResultDelay = 2f;         // 경기 결과 자동 호출 시간(초) [0.1~10 MAX]

    public static bool LocalPushAllowShop = false;          // 상점 돌아가기 버튼 로컬 Push 전송 여부
    public static bool LocalPushAllowTraining = false;      // 육성 돌아가기 버튼 로컬 Push 전송 여부

    // 로컬 Push 허용 시간 (SelectCharacterUI.LocalPushService(), MainSettingPopupUI.PushSetting());
    public static int LocalPushNightStartHour = 21;         // 저녁 시간 설정(시) [21~9 시로 설정]
    public static int LocalPushNightEndHour = 8;            // 아침 시간 설정(시) [21~9 시로 설정]
    /// <summary>
    /// Returns true when the time after `second` seconds falls outside [EndHour, StartHour). With
    /// 21 and 8, 22:00 and 03:00 give true, while 08:00 and 12:00 give false.
    /// </summary>
    public static bool IsLocalPushInNight(float second)
    {
        System.DateTime dt = System.DateTime.Now + System.TimeSpan.FromSeconds(second);
        // This assumes StartHour is greater than EndHour. The hours come straight from the table
        // without clamping.
        return !((SystemDefine.LocalPushNightEndHour <= dt.Hour) && (dt.Hour < SystemDefine.LocalPushNightStartHour));
    }

    public static int SpacialShopShiningMinute = 60;        // 특별 상점 Shine 표현을 위한 시간 설정(분) [5~60 분 사이로 설정]
}

public class SystemDefineTBL : Singleton<SystemDefineTBL>, ITable
{
    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return "SystemDefineTBL";
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "SystemDefineTBL");
    }

    public void Destroy() { }

    /// <summary>
    /// Only the first row is read. Each column position selects a setting, and every cell must
    /// parse as a float.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        if (tr.ReadLine(out dataArray))
        {
            for (int i = 0; i < dataArray.Length; i++)
            {
                // Columns past index 14 are logged as failed and ignored.
                if (false == AddData(i, float.Parse(dataArray[i], System.Globalization.CultureInfo.InvariantCulture)))
                    Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), i);
            }
        }
        tr.Close();
        return true;
    }

    bool AddData(int index, float value)
    {
        switch (index)
        {
            case 0:
                // Any value above 0 turns the flag on, so 0 or a negative value turns it off.
                SystemDefine.nmSecurityDetection_ServerSide = 0f < value ? true : false;
                break;
            case 1:
                SystemDefine.nmSecurityDetection_NotFoundNMCert = 0f < value ? true : false;
                break;
            case 2:
                SystemDefine.nmSecurityDetection_Hacktool = 0f < value ? true : false;
                break;
            case 3:
                SystemDefine.nmSecurityDetection_SpeedHack = 0f < value ? true : false;
                break;
            case 4:
                SystemDefine.nmSecurityDetection_VM = 0f < value ? true : false;
                break;
            case 5:
                SystemDefine.nmSecurityDetection_Memory = 0f < value ? true : false;
                break;
            case 6:
                SystemDefine.nmSecurityDetection_ClientSide = 0f < value ? true : false;
                break;

            case 7: // 통신 지연 대기 시간(초)
                // Clamped to 10..60 seconds. For example, 5 becomes 10 and 90 becomes 60.
                SystemDefine.NetworkLatencyTime = Mathf.Clamp(value, 10f, 60f);
                break;
            case 8: // 다음 경기 자동 호출 시간(초)
                // Clamped to 0.1..10 seconds, the same range as the result delay below.
                SystemDefine.SeasonAutoStartDelay = Mathf.Clamp(value, 0.1f, 10f);
                break;
            case 9: // 경기 결과 자동 호출 시간(초)
                SystemDefine.SeasonAutoResultDelay = Mathf.Clamp(value, 0.1f, 10f);
                break;

            case 10: // 로컬 Push 허용 여부 설정 ("상점에서 돌아가기" 버튼 next를 누를 때 (이후 밤 10시 ~ 아침 8시 사이에는 Push 무시 되어야 함))
                // Only exactly 1 enables this. Unlike the security flags, 2 disables it.
                SystemDefine.LocalPushAllowShop = value == 1 ? true : false;
                break;
            case 11: // 로컬 Push 허용 여부 설정 ("육성에서 돌아가기" 버튼 next를 누를 때 (이후 밤 10시 ~ 아침 8시 사이에는 Push 무시 되어야 함))
                SystemDefine.LocalPushAllowTraining = value == 1 ? true : false;
                break;

            case 12: // 저녁 시간 설정(시)
                // The cast truncates, so 21.9 becomes 21. No 0..23 range is enforced.
                SystemDefine.LocalPushNightStartHour = (int)value;
                break;
            case 13: // 아침 시간 설정(시)
                SystemDefine.LocalPushNightEndHour = (int)value;
                break;

            case 14: // 특별 상점 Shine 표현을 위한 시간 설정(분)
                // Not clamped, despite the 5..60 range noted on the field.
                SystemDefine.SpacialShopShiningMinute = (int)value;
                break;

            default:
                return false;
        }
        return true;
    }
}

/*
 * Drives one position filter pad. Setting stores the key and click callback, finds the UIToggle on
 * the same object and two child labels, then writes the position text into both labels. OnClickPad
 * plays a UI sound and passes the key and the toggle's current value to the callback. OnValuePad
 * sets the toggle from outside without calling that callback. ConvertBy maps each per-position key
 * to a PlayerPosition, and SetPositionName also uses it to choose the label text.
 */
using UnityEngine;

// </summary>
//    선수 정보 UI Pad Key Toggle UI
// </summary>
public class PlayerPositionPadKeyUI : MonoBehaviour
{
    /// <summary>
    /// All is 0 and each later member counts up from it. Max comes after the last real key and has
    /// no case in ConvertBy, so it maps to PlayerPosition.None.
    /// </summary>
    public enum KeyType
    {
        All = 0,
        All_P,          //전체 - 투수
        All_B,          //전체 - 타자
        FB,
        SB,
        TB,
        SS,
        C,
        DH,
        LF,
        CF,
        RF,
        SP,
        RP,
        CP,

        Max
    }

    public KeyType keyType { get; private set; }


    public UIToggle     toggle          { get; private set; }
    
    /// <summary>
    /// 라벨 select
    /// <summary>
    public UILabel      label_Select    { get; private set; }    
    

    /// <summary>
    /// 라벨 toggle 
    /// <summary>
    public UILabel      label_toggle    { get; private set; }
    
    /// <summary>
    /// 선택된 패드 
    /// <summary>
    public bool isSelected {
        get {            
            // Until Setting has found a UIToggle, the pad reads as unselected.
            return (null == toggle) ? false : toggle.value;
        }
    }

    /// <summary>
    /// 클릭 대리자
    /// <summary>
    public dgOnClickPadKey  onClick { get; private set; }

    /// <summary>
    /// 초기화
    /// <summary>
    public void Setting(KeyType key, dgOnClickPadKey click)
    {
        keyType = key;
        onClick = click;

        // toggle and both labels are only assigned here. Until Setting runs, isSelected is false
        // and SetPositionName, OnClickPad and OnValuePad all return early.
        toggle      = GetComponent<UIToggle>();
        label_toggle = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label");
        label_Select = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Select");

        // Runs after the lookups above because it writes to both labels and checks toggle.
        SetPositionName();
    }

    /// <summary>
    /// 포지션 네임 설정
    /// <summary>
    private void SetPositionName()
    {
        if(null == toggle)
            return;

        string strPositiionName = null;
        
        // The three All keys use fixed text entries. Every other key, Max included, goes through
        // ConvertBy and the English position name, e.g. KeyType.SS becomes PlayerPosition.SS.
        switch(keyType) {
        case KeyType.All:
            strPositiionName = Manage.Utility.GetString(900401);
            break;
        case KeyType.All_P:
            strPositiionName = Manage.Utility.GetString(933135);
            break;
        case KeyType.All_B:
            strPositiionName = Manage.Utility.GetString(933136);
            break;
        default:
            strPositiionName = Manage.Utility.GetPositionNameENG(ConvertBy(keyType));
            break;
        }

        // A null or empty name leaves both labels with the text they already had.
        if(!string.IsNullOrEmpty(strPositiionName)) {
            UIUtil.SetLabel(label_toggle, strPositiionName);
            
            //select상태에서 white로 칠해지는 글자
            UIUtil.SetLabel(label_Select, strPositiionName);
        }
    }
    
    /// <summary>
    /// 패드 클릭
    /// <summary>
    public void OnClickPad()
    {
        if(null == toggle)
            return;

        AppSound.PlayUISound(UIEffectSound.Ok);
        
        if (null != onClick) {
            // Reports toggle.value as it reads when this handler runs, so the callback gets the
            // pad's state rather than a fixed true.
            if (toggle.value) {
                onClick(keyType, true);
            } else {
                onClick(keyType, false);
            }
        }
    }

    /// <summary>
    /// 패드 선택
    /// <summary>
    public void OnValuePad(bool value)
    {
        if(null == toggle)
            return;

        // Sets the state directly and does not call onClick, so the owner can sync several pads
        // without running click handling.
        toggle.value = value;
    } 
    
    /// <summary>
    /// Pure mapping with no state. All, All_P, All_B and Max all return PlayerPosition.None.
    /// </summary>
    public static PlayerPosition ConvertBy(KeyType keyType)
    {
        PlayerPosition position = PlayerPosition.None;

        switch (keyType)
        {
            case KeyType.FB: position = PlayerPosition.FB; break;
            case KeyType.SB: position = PlayerPosition.SB; break;
            case KeyType.TB: position = PlayerPosition.TB; break;
            case KeyType.SS: position = PlayerPosition.SS; break;
            case KeyType.C: position = PlayerPosition.C; break;
            case KeyType.DH: position = PlayerPosition.DH; break;
            case KeyType.LF: position = PlayerPosition.LF; break;
            case KeyType.CF: position = PlayerPosition.CF; break;
            case KeyType.RF: position = PlayerPosition.RF; break;
            case KeyType.SP: position = PlayerPosition.SP; break;
            case KeyType.RP: position = PlayerPosition.RP; break;
            case KeyType.CP: position = PlayerPosition.CP; break;
            default: position = PlayerPosition.None; break;
        }

        return position;
    }
}

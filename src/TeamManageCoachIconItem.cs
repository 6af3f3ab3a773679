/*
 * Turns one staff icon toggle on or off by its index in the serialized array. Indexes at or past
 * the array length are ignored.
 */
using UnityEngine;

public class TeamManageCoachIconItem : UIBase
{
    [SerializeField] UIToggleGx[] toggle_StaffIcon;
    public void SetValue( int position, bool bValue )
    {
        if(toggle_StaffIcon != null)
        {
            if(position < toggle_StaffIcon.Length)
            {
                toggle_StaffIcon[position].Set( bValue, true );
            }
        }
    }
}

/*
 * Menu button component holding a serialized type tag, a button, a description label and a
 * reservation sprite. Its Enter, Execute and Exit methods have empty bodies.
 */
using UnityEngine;

public class MatchMenuButtonItem : UIBase
{
    public enum Type
    { 
        None = 0,
        Change_Simul,
        Change_View,
        Change_Manual,
        Change_Camera,
        Change_Player,
        Time,
    }

    [SerializeField] Type enum_Type;
    [SerializeField] UIButton button_Object;
    [SerializeField] UILabel label_Desc;
    [SerializeField] UISprite sprite_Reservation;

    public void Enter()
    {
    }

    public void Execute()
    {
    }

    public void Exit()
    {
    }
}

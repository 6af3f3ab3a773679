using UnityEngine;

public class WithdrawalURL {

    public string url { get; set; }
}

/// <summary>
/// Opens the refund notice. Only the SYVIZO project shows anything, so in other builds the button
/// click only plays the sound.
/// </summary>
public class WithdrawalUI
{
    //============================================================================
    // static - value
    //============================================================================
    public static WithdrawalURL withdrawalURL { get; set; }

    //============================================================================
    // static - method
    //============================================================================
    public static void Open()
    {
        switch(Config.project)
        {
            case Config.ProjectType.SYVIZO:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetWithdrawalText());
                 break;
        }
    }
}

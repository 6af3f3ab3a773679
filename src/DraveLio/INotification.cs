/*
 * Declares a version string and a count of new notifications per service code.
 */
using UnityEngine;
using LitJson;

namespace DraveLio
{
    public interface INotification
    {
        string VERSION { get; }

        int GetNewNotificationCount( string serviceCode );
    }
}

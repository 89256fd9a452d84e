/*
 * Pairs a notification string with a callback taking a bool; the constructor stores both
 * unchecked, and both stay settable later.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class AONotificationMessageAction
    {
        public Action<bool> CallBack { get; set; }
        public string Notification { get; set; }

        public AONotificationMessageAction(string pNotification, Action<bool> pCallback)
        {
            Notification = pNotification;
            CallBack = pCallback;
        }
    }
}

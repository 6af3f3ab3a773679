using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's event job (issue 19): the events the server runs (Resources/server_events.txt)
    /// shown in the event popup with the hot time, and a login event's reward received once.
    /// </summary>
    public class LobbySweepTests
    {
        const int LoginEventID = 1;

        static EventPopupData Data(EventPopupItemUI item) =>
            (EventPopupData)typeof(EventPopupItemUI).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);

        static string Label(EventPopupItemUI item, string field) =>
            ((UILabel)typeof(EventPopupItemUI).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item)).text;

        /// <summary>The lobby's event button shows the login event with its reward and the hot time;
        /// the reward's tap puts it in the mailbox and marks the event complete.</summary>
        [Fact]
        public void EventPopupShowsTheEventsAndTakesTheReward()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            a.eventsRewarded.Remove(LoginEventID);
            int mails = a.mails.Count;
            if (Person.Screen<EventPopupUI>() != null) Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));   // the one opened at login
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnEvent));
            Lobby.Settle();
            EventPopupUI popup = Person.Screen<EventPopupUI>();
            Assert.True(popup != null, "no event popup: " + Person.Shown());
            var items = (List<EventPopupItemUI>)typeof(EventPopupUI).GetField("listEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup);
            EventPopupItemUI login = items.Find(x => Data(x).eventType == (int)EventPopupData.EventType.E_LOGINEVENT);
            EventPopupItemUI hot = items.Find(x => Data(x).eventType == (int)EventPopupData.EventType.E_HOTTIME_BONUS);
            Assert.True(login != null && hot != null, "events shown: " + items.Count);
            Assert.Equal(5000, Data(login).srcID);
            Assert.Equal(Manage.Utility.GetStringFormat(975111, 50), Label(hot, "label_Count"));

            Host.Post(() => login.OnRecvEvent());   // the reward button
            Assert.True(Person.WaitFor(() => Data(login).state == (int)EventPopupData.EventState.E_COMPLETE, 5), "not received: " + Person.Shown());
            Assert.Equal(mails + 1, a.mails.Count);
            Person.Wait(2);   // the timer's next tick
            Assert.Equal(Manage.Utility.GetString(975130), Label(login, "label_Timer"));
            Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));
        }

        /// <summary>An event's reward is paid once an account: a second request is refused and
        /// sends no second mail; an id no event has is refused.</summary>
        [Fact]
        public void EventRewardIsReceivedOnce()
        {
            Lobby.Enter();
            GameServer.Account a = Lobby.Account;
            a.eventsRewarded.Remove(LoginEventID);
            int mails = a.mails.Count;
            for (int i = 0; i < 2; i++)
            {
                Host.Post(() => Net.GProtocol.OnSend_R_EVENT_RECV_REWARD(0, LoginEventID));
                Lobby.Settle();
            }
            Host.Post(() => Net.GProtocol.OnSend_R_EVENT_RECV_REWARD(0, 999));
            Lobby.Settle();
            Assert.Equal(mails + 1, a.mails.Count);
            Assert.Contains(LoginEventID, a.eventsRewarded);
        }
    }
}

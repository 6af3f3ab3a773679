using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby's event job: the events the server runs (Resources/server_events.txt)
    /// shown in the event popup with the hot time, and a login event's reward received once.
    /// </summary>
    public class LobbySweepTests : IDisposable
    {
        const int LoginEventID = 1;

        static EventPopupData Data(EventPopupItemUI item) =>
            (EventPopupData)typeof(EventPopupItemUI).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);

        static string Label(EventPopupItemUI item, string field) =>
            ((UILabel)typeof(EventPopupItemUI).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item)).text;

        /// <summary>The server's events whose days the test changed, with the days of the file.</summary>
        readonly List<KeyValuePair<GameServer.ServerEvents.Event, DateTime[]>> moved = new List<KeyValuePair<GameServer.ServerEvents.Event, DateTime[]>>();

        /// <summary>Sets the days of the server's event (under its gate), for the test's time.</summary>
        void Days(GameServer.ServerEvents.Event e, DateTime start, DateTime end)
        {
            lock (Lobby.Server.gate)
            {
                moved.Add(new KeyValuePair<GameServer.ServerEvents.Event, DateTime[]>(e, new[] { e.start, e.end }));
                e.start = start;
                e.end = end;
            }
        }

        /// <summary>The file's login event and hot time run today, whatever the year (their rows end
        /// on a fixed day): one not running is given the days round today for the test's time.</summary>
        List<GameServer.ServerEvents.Event> RunToday()
        {
            lock (Lobby.Server.gate)
            {
                List<GameServer.ServerEvents.Event> events = GameServer.ServerEvents.All().FindAll(e => e.id == LoginEventID || e.type == GameServer.ServerEvents.TYPE_HOTTIME_BONUS);
                foreach (GameServer.ServerEvents.Event e in events)
                    if (!GameServer.ServerEvents.IsRunning(e)) Days(e, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2));
                return events;
            }
        }

        public void Dispose()
        {
            if (moved.Count == 0) return;
            lock (Lobby.Server.gate)
                for (int i = moved.Count - 1; i >= 0; i--)
                {
                    moved[i].Key.start = moved[i].Value[0];
                    moved[i].Key.end = moved[i].Value[1];
                }
        }

        /// <summary>The popup of the lobby's event button, and its row of the event.</summary>
        static EventPopupItemUI Open(int eventType, out List<EventPopupItemUI> items)
        {
            if (Person.Screen<EventPopupUI>() != null) Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));   // the one opened at login
            Person.Tap<MainMenuSceneUI>(nameof(MainMenuSceneUI.OnEvent));
            Lobby.Settle();
            List<EventPopupItemUI> shown = null;
            Assert.True(Person.WaitFor(() => Person.Screen<EventPopupUI>() != null && (shown = (List<EventPopupItemUI>)typeof(EventPopupUI)
                .GetField("listEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Person.Screen<EventPopupUI>())) != null
                && shown.Exists(x => Data(x).eventType == eventType), 30), "no event popup with the event: " + Person.Shown());
            items = shown;
            return shown.Find(x => Data(x).eventType == eventType && (eventType != (int)EventPopupData.EventType.E_LOGINEVENT || Data(x).eventID == LoginEventID));
        }

        /// <summary>The lobby's event button shows the login event with its reward and the hot time;
        /// the reward's button puts it in the mailbox and marks the event complete, once an account:
        /// the popup opened again shows it received.</summary>
        [Fact]
        public void EventPopupShowsTheEventsAndTakesTheRewardOnce()
        {
            Lobby.Enter();
            RunToday();
            GameServer.Account a = Lobby.Account;
            int mails;
            lock (Lobby.Server.gate)
            {
                a.eventsRewarded.Remove(LoginEventID);
                mails = a.mails.Count;
            }
            EventPopupItemUI login = Open((int)EventPopupData.EventType.E_LOGINEVENT, out List<EventPopupItemUI> items);
            EventPopupItemUI hot = items.Find(x => Data(x).eventType == (int)EventPopupData.EventType.E_HOTTIME_BONUS);
            Assert.True(login != null && hot != null, "events shown: " + items.Count);
            Assert.Equal(5000, Data(login).srcID);
            Assert.Equal(Manage.Utility.GetStringFormat(975111, 50), Label(hot, "label_Count"));

            Host.Post(() => login.OnRecvEvent());   // the reward button
            Assert.True(Person.WaitFor(() => Data(login).state == (int)EventPopupData.EventState.E_COMPLETE, 30), "not received: " + Person.Shown());
            lock (Lobby.Server.gate) Assert.Equal(mails + 1, a.mails.Count);
            // the timer's next tick shows it received
            Assert.True(Person.WaitFor(() => Label(login, "label_Timer") == Manage.Utility.GetString(975130), 5), "the timer shows " + Label(login, "label_Timer"));
            Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));
            login = Open((int)EventPopupData.EventType.E_LOGINEVENT, out _);
            Assert.True(Person.WaitFor(() => Label(login, "label_Timer") == Manage.Utility.GetString(975130), 5), "opened again, the timer shows " + Label(login, "label_Timer"));
            lock (Lobby.Server.gate) Assert.Equal(mails + 1, a.mails.Count);
            Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));
        }

        /// <summary>A reward taken after its event is over (the popup showing it running) is refused
        /// and sends no mail.</summary>
        [Fact]
        public void EventRewardIsRefusedOnceTheEventIsOver()
        {
            Lobby.Enter();
            GameServer.ServerEvents.Event loginEvent = RunToday().Find(e => e.id == LoginEventID);
            GameServer.Account a = Lobby.Account;
            int mails;
            lock (Lobby.Server.gate)
            {
                a.eventsRewarded.Remove(LoginEventID);
                mails = a.mails.Count;
            }
            EventPopupItemUI login = Open((int)EventPopupData.EventType.E_LOGINEVENT, out _);
            Assert.Equal((int)EventPopupData.EventState.E_ING, Data(login).state);
            Days(loginEvent, loginEvent.start, DateTime.Now);
            Host.Post(() => login.OnRecvEvent());
            Lobby.Settle();
            Assert.Equal((int)EventPopupData.EventState.E_ING, Data(login).state);
            lock (Lobby.Server.gate)
            {
                Assert.Equal(mails, a.mails.Count);
                Assert.DoesNotContain(LoginEventID, a.eventsRewarded);
            }
            Person.Tap<EventPopupUI>(nameof(EventPopupUI.OnClose));
        }
    }
}

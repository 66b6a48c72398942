// Stand-in for the UTNotifications plugin (device local notifications): scheduled notifications
// are kept in a list that can be read; scheduling again with the same id replaces that one.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    /// <summary>One scheduled notification.</summary>
    public class ScheduledNotification
    {
        public int Id;
        public DateTime TriggerDateTime;
    }

    public class Manager
    {
        static readonly Manager instance = new Manager();

        readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        public static Manager Instance
        {
            get { return instance; }
        }

        /// <summary>The notifications scheduled and not cancelled.</summary>
        public IList<ScheduledNotification> ScheduledNotifications
        {
            get { return scheduled.AsReadOnly(); }
        }

        public void CancelAllNotifications()
        {
            scheduled.Clear();
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile, int badgeNumber, object buttons)
        {
            scheduled.RemoveAll(n => n.Id == id);
            scheduled.Add(new ScheduledNotification { Id = id, TriggerDateTime = triggerDateTime });
        }
    }
}

// Stand-in for VoxelBusters Native Plugins (NotificationService, Utility): local notifications kept in a list.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
    [Flags]
    public enum NotificationType
    {
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

    public enum eNotificationRepeatInterval
    {
        NONE,
        DAILY
    }

    public class CrossPlatformNotification
    {
        public string ID { get; internal set; }
        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public string SoundName { get; set; }
        public IDictionary UserInfo { get; set; }
        public iOSSpecificProperties iOSProperties { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }

        public class iOSSpecificProperties
        {
            public bool HasAction { get; set; }
            public string AlertAction { get; set; }
            public int BadgeCount { get; set; }
        }

        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public string TickerText { get; set; }
            public string LargeIcon { get; set; }
        }
    }

    public class NotificationService
    {
        public static List<CrossPlatformNotification> Scheduled = new List<CrossPlatformNotification>();

        /// <summary>
        /// Registration does nothing here.
        /// </summary>
        public void RegisterNotificationTypes(NotificationType _notificationTypes)
        {
        }

        public string ScheduleLocalNotification(CrossPlatformNotification _notification)
        {
            _notification.ID = Guid.NewGuid().ToString("N").Substring(0, 12);
            // Notifications are only listed here, and nothing in this stub ever delivers one.
            Scheduled.Add(_notification);
            return _notification.ID;
        }

        public void CancelLocalNotification(string _notificationID)
        {
            Scheduled.RemoveAll(n => n.ID == _notificationID);
        }

        public void CancelAllRepeatedNotifications()
        {
            Scheduled.RemoveAll(n => n.RepeatInterval != eNotificationRepeatInterval.NONE);
        }
    }

    public class Utility
    {
        public static int BadgeNumber;

        public void SetApplicationIconBadgeNumber(int _badgeNumber)
        {
            BadgeNumber = _badgeNumber;
        }
    }
}

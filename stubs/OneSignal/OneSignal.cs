// Stand-in for OneSignal (push notification service): a small working replacement, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
    public delegate void IdsAvailable(string playerID, string pushToken);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public static readonly Dictionary<string, string> tags = new Dictionary<string, string>();
    public static readonly List<Dictionary<string, object>> notifications = new List<Dictionary<string, object>>();
    public static string appId, googleProjectNumber, playerId, pushToken;
    public static NotificationReceived notificationReceived;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
    {
        OneSignal.appId = appId;
        OneSignal.googleProjectNumber = googleProjectNumber;
        notificationReceived = handler;
        if (playerId == null)
        {
            // This stub makes random ids locally instead of receiving ids issued by the OneSignal
            // service.
            playerId = Guid.NewGuid().ToString();
            pushToken = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
        }
    }

    public static void SendTag(string key, string value)
    {
        // This stub stores the tag in a local dictionary and does not send it to the service.
        tags[key] = value;
    }

    public static void GetIdsAvailable(IdsAvailable callback)
    {
        if (callback != null) callback(playerId, pushToken);
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess onSuccess, OnPostNotificationFailure onFailure)
    {
        object contents = null, ids = null;
        if (data != null) { data.TryGetValue("contents", out contents); data.TryGetValue("include_player_ids", out ids); }
        IDictionary c = contents as IDictionary;
        IList list = ids as IList;
        // This stub checks only these two keys, and it stores the notification in a list instead
        // of delivering it.
        string error = c == null || c.Count == 0 ? "contents missing"
            : list == null || list.Count == 0 ? "include_player_ids missing" : null;
        Dictionary<string, object> response = new Dictionary<string, object>();
        if (error != null)
        {
            response["errors"] = error;
            if (onFailure != null) onFailure(response);
            return;
        }
        notifications.Add(data);
        response["id"] = Guid.NewGuid().ToString();
        response["recipients"] = list.Count;
        if (onSuccess != null) onSuccess(response);
    }
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static string Serialize(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj);
        }
    }
}

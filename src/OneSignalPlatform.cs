/*
 * Contract that each platform's push-notification backend implements. It covers log levels,
 * registration, tags, pause handling, ids and notification events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface OneSignalPlatform {
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications();
    void SendTag(string tagName, string tagValue);
    void SendTags(IDictionary<string, string> tags);
    /// <summary>
    /// GetTags and IdsAvailable return void, so any results must reach callers some other way.
    /// </summary>
    void GetTags();
    void DeleteTag(string key);
    void DeleteTags(IList<string> keys);
    void OnApplicationPause(bool paused);
    void IdsAvailable();
    void FireNotificationReceivedEvent(string jsonString,OneSignal.NotificationReceived notificationReceived);
}

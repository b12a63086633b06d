/*
 * Survives scene loads. In Awake it initialises the OneSignal SDK with an empty notification
 * handler, and in Start it sends the play and watched-video counters as tags. PostNotification
 * schedules a push in English and Spanish to this device alone, delayed by the given number of
 * seconds. It first asks for the device ids and posts only when a push token exists; each outcome
 * is written to extraMessage.
 */
using UnityEngine;

using System.Collections.Generic;
using OneSignalPush.MiniJSON;

public class OneSignalController : MonoBehaviour {

	public static OneSignalController instance;

	static string oneSignalDebugMessage;
	string extraMessage = string.Empty;

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}

	void Start()
	{
		OneSignal.SendTag("LastSessionPlayTimes", VariablesGlobales.playsCount.ToString());
		OneSignal.SendTag("LastSessionWatchedVideoCount", VariablesGlobales.watchedVideos.ToString());
	}

	public void PostNotification(int seconds)
	{
		OneSignal.GetIdsAvailable(delegate(string userId, string pushToken) {
			if (pushToken != null) {
				var notification = new Dictionary<string, object>();
				notification["contents"] = new Dictionary<string, string>() { {"en", "Hey! Come and take your gift!"}, {"es","Ey, ¡Vuelve y coge tu regalo!"} };
				// Targets only the id of the current device.
				notification["include_player_ids"] = new List<string>() { userId };
				// Schedules the push at the current UTC time plus the delay, using .NET's "U" full
				// universal format; for example, seconds 60 gives one minute from now.
				notification["send_after"] = System.DateTime.Now.ToUniversalTime().AddSeconds(seconds).ToString("U");
				extraMessage = "Posting test notification now.";
				
				OneSignal.PostNotification(notification, delegate(Dictionary<string, object> responseSuccess) {
					extraMessage = "Notification posted successful! Delayed by about " + seconds.ToString() + " seconds to give you time to press the home button to see a notification vs an in-app alert.\n" + Json.Serialize(responseSuccess);
				}, delegate(Dictionary<string, object> responseFailure) {
					extraMessage = "Notification failed to post:\n" + Json.Serialize(responseFailure);
				});
			}
			else {
				extraMessage = "ERROR: Device is not registered.";
			}
		});
	}
	
}

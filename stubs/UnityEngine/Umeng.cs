// Stand-in of the Umeng analytics SDK: each call is logged to standard output as `UMENG: ...`.
using System;

namespace Umeng
{
    public class Analytics
    {
        static string appKey = "", channelId = "";

        public static string AppKey { get { return appKey; } }
        public static string ChannelId { get { return channelId; } }

        /// <summary>
        /// Only the key and channel are kept, for AppKey and ChannelId, and the call is logged; the
        /// Umeng SDK also starts its session reporting here.
        /// </summary>
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Analytics.appKey = appKey;
            Analytics.channelId = channelId;
            Log("start " + appKey + " " + channelId);
        }

        public static void SetLogEnabled(bool value) { Log("log " + value); }
        public static void onResume(string appKey, string channelId) { Log("resume " + appKey + " " + channelId); }
        public static void onPause() { Log("pause"); }
        public static void onKillProcess() { Log("kill"); }

        protected static void Log(string text) { Console.WriteLine("UMENG: " + text); }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level) { Log("start level " + level); }
        public static void FinishLevel(string level) { Log("finish level " + level); }
    }
}

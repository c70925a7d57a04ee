// Stand-in for the Toast LogNCrash crash/log SDK: the members src/ calls. Each call is written to
// the log (UnityEngine.EngineHost.Log); no crash or log report is collected or sent anywhere.
using UnityEngine;

namespace Toast.LogNCrash
{
    /// <summary>The outcome of <see cref="LogNCrash.Initialize"/>.</summary>
    public class Result
    {
        public Result(bool isSuccessful, string message) { IsSuccessful = isSuccessful; Message = message; }
        public bool IsSuccessful { get; private set; }
        public string Message { get; private set; }
    }

    public static class LogNCrash
    {
        public static bool isInitialized { get; private set; }

        static void Log(string line) { EngineHost.Log("[LogNCrash] " + line); }

        /// <summary>Succeeds given an app key, as the SDK does once it has one; the collector is never contacted.</summary>
        public static Result Initialize(string collectorAddr, string appKey, string version, int collectorPort, bool enableCrashReporter)
        {
            Log("Initialize url=" + collectorAddr + " appKey=" + appKey + " version=" + version + " port=" + collectorPort + " crashReporter=" + enableCrashReporter);
            if (string.IsNullOrEmpty(appKey))
            {
                return new Result(false, "appKey is empty");
            }
            isInitialized = true;
            return new Result(true, "OK");
        }

        public static void SetError(bool enable) { Log("SetError " + enable); }
        public static void SetWarning(bool enable) { Log("SetWarning " + enable); }
        public static void SetDebugError(bool enable) { Log("SetDebugError " + enable); }
        public static void SetDebugWarning(bool enable) { Log("SetDebugWarning " + enable); }
        public static void SetDebugPrint(bool enable) { Log("SetDebugPrint " + enable); }
        public static void SetDeduplicate(bool enable) { Log("SetDeduplicate " + enable); }
        public static void StartSendThread() { Log("StartSendThread (nothing is sent)"); }
        public static void SetUserId(string userId) { Log("SetUserId " + userId); }

        public static void AddCustomField(string key, string value) { Log("AddCustomField " + key + "=" + value); }
        public static void RemoveCustomField(string key) { Log("RemoveCustomField " + key); }
        public static void RemoveAllCustomFields() { Log("RemoveAllCustomFields"); }
    }
}

// Stand-in of the phone's native side: UnityPlayer.currentActivity and its methods. Each method
// prints one line to standard output and does nothing else; the billing and sign-in calls never
// answer (billing answers unpaid). What the native side would send back is given by hand with the
// player's `send` command.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject();
        }

        public void Call(string methodName, params object[] args)
        {
            string all = string.Join(" ", args.Select(a => Convert.ToString(a)));
            switch (methodName)
            {
                case "ToastHint": Print("TOAST: " + all); break;
                case "call": Print("CALL: " + all); break;
                case "OpenMap": Print("MAP: " + all); break;
                case "TakePhoto":
                case "TakeHeadPhoto": Print(("CAMERA: " + methodName + " " + all).TrimEnd()); break;
                case "DeleteFile": Print("DELETE-PHOTOS"); break;
                case "payAlipay":
                case "payWechat": Print("PAY: " + methodName + " " + all + " unpaid"); break;
                case "LoginForQQ":
                case "LoginForSina":
                case "LoginForWeixin": Print("SIGN-IN: " + methodName); break;
                case "downloadApk": Print("DOWNLOAD: " + all); break;
            }
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result = null;
            if (methodName == "getVersion")
                result = Environment.GetEnvironmentVariable("APP_VERSION") is string v && v != "" ? v : "1.0";
            else if (methodName == "isApkInstalled")
                result = false;
            return result == null ? default(ReturnType) : (ReturnType)result;
        }

        static void Print(string line) { Console.WriteLine(line); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

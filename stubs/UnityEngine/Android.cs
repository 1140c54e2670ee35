// Stand-in for the game's Android activity, reached through the Unity engine's AndroidJavaClass
// and AndroidJavaObject: the host device. "VXLogin" is the WeChat sign-in stand-in: it answers at
// once with a new code through VXLoginCallBack on "UI Root". The other calls of UnityCallAndroid are
// printed; the Get... calls answer from the device settings (Stubs.DeviceSettings).
using System;
using Stubs;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "UnityCallAndroid" && (string)args[0] == "VXLogin")
            {
                GameObject.Find("UI Root").SendMessage("VXLoginCallBack", Guid.NewGuid().ToString("N"));
                return;
            }
            Console.WriteLine("[Android] " + methodName + " " + string.Join(" ", args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "GetNetK": return (T)(object)DeviceSettings.NetK;
                case "GetNetV": return (T)(object)DeviceSettings.NetV;
                case "GetChanl": return (T)(object)DeviceSettings.Channel;
                case "GetBlackBox": return (T)(object)DeviceSettings.BlackBox;
                case "GetIsADB": return (T)(object)DeviceSettings.IsAdb;
                case "GetSignMd5Str": return (T)(object)DeviceSettings.SignMd5;
                default: throw new MissingMethodException("activity", methodName);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        /// <summary>com.unity3d.player.UnityPlayer's currentActivity: the game's activity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject();
            }
            throw new MissingFieldException(className, fieldName);
        }
    }
}

// Settings of the device stand-in: what the game's Android activity answers, read from the
// environment, with one default each. The server stand-in (Server/) shares the key and IV.
using System;

namespace Stubs
{
    public static class DeviceSettings
    {
        /// <summary>The AES key of the request param, 16 characters.</summary>
        public static string NetK => Setting("GAME_NET_K", "k7Qm2Xa9Lp4Vt8Rz");
        /// <summary>The AES IV of the request param, 16 characters.</summary>
        public static string NetV => Setting("GAME_NET_V", "v3Nc6Hw1Jd5Gy0Bs");
        public static string Channel => Setting("GAME_CHANNEL", "official");
        public static string BlackBox => Setting("GAME_BLACK_BOX", "device-black-box");
        public static string IsAdb => Setting("GAME_IS_ADB", "0");
        public static string SignMd5 => Setting("GAME_SIGN_MD5", "5d41402abc4b2a76b9719d911017c592");

        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}

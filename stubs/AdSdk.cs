// Stand-in for the ad SDK (ByteDance.Union): it is not rebuilt. Every dispatched name is printed
// "[Ad] name"; a reward video loads at once and is shown when asked, and counts as watched at once:
// like the Android activity stand-in, it tells "UI Root" as the video starts and as it ends with its
// reward, with an ecpm it draws. Toasts are printed and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public class Singeton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance => instance ?? (instance = new T());
    }

    public class AdFunctionScript
    {
        /// <summary>0 idle, 1 loading, 2 loaded.</summary>
        public int isLoading;
        public static bool rewardVideoAdLoadSuccess;
        public static int request_server_count;

        public void FunctionDispatch(string name)
        {
            Console.WriteLine("[Ad] " + name);
            if (name == "reward_express_v" || name == "reward_normal_v")
            {
                rewardVideoAdLoadSuccess = true;
                isLoading = 2;
                request_server_count++;
            }
            else if (name == "reward_show" && rewardVideoAdLoadSuccess)
            {
                rewardVideoAdLoadSuccess = false;
                isLoading = 0;
                GameObject root = GameObject.Find("UI Root");
                root.SendMessage("RewardVideoStartCallBack", "");
                root.SendMessage("RewardVideoEndCallBack", UnityEngine.Random.Range(100, 3000).ToString());
            }
        }
    }

    public class ABURewardVideoAd
    {
        /// <summary>A loaded reward video waits to be shown.</summary>
        public static bool isReady()
        {
            return AdFunctionScript.rewardVideoAdLoadSuccess;
        }
    }

    public class ToastManager
    {
        public static ToastManager Instance { get; } = new ToastManager();

        /// <summary>Every text shown, for the host and the tests to read.</summary>
        public readonly List<string> shown = new List<string>();

        public void ShowToast(string text)
        {
            shown.Add(text);
            Console.WriteLine("[Toast] " + text);
        }
    }
}

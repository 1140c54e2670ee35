/*
 * Bridges the game and the Android activity. Awake keeps this component in au and fetches the
 * activity once. Each getter then calls the Java method of its own name on that activity and
 * returns its string. The login and video-end callbacks turn their argument into a server request.
 * RequestServer handles every request in this file: it records the call in GlobalOperate and
 * starts a Network coroutine on this component.
 */
using System;
using System.Text;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// On "UI Root": the bridge to the Android activity, and the requests to the server.
    /// </summary>
    public class AndroidUnity : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. GlobalOperate.ShowHideADView reaches the activity only through this field,
        /// so it is null until this Awake has run.
        /// </summary>
        public static AndroidUnity au;

        //服务器地址
        public string serverUrl = "";

        private AndroidJavaObject activity;

        void Awake()
        {
            au = this;
            activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

        public void UnityCallAndroid(string method, string type, string parm)
        {
            // Calls the Java method named by method, with type and parm as two strings;
            // ShowHideADView, for example, passes UnityCallAndroid, HideADView and False.
            activity.Call(method, type, parm);
        }

        public string GetNetK()
        {
            return activity.Call<string>("GetNetK");
        }

        public string GetNetV()
        {
            return activity.Call<string>("GetNetV");
        }

        public string GetChanl()
        {
            return activity.Call<string>("GetChanl");
        }

        public string GetBlackBox()
        {
            return activity.Call<string>("GetBlackBox");
        }

        public string GetIsADB()
        {
            return activity.Call<string>("GetIsADB");
        }

        public string GetSignMd5Str()
        {
            return activity.Call<string>("GetSignMd5Str");
        }

        /// <summary>
        /// 微信登录回调，安卓调用
        /// </summary>
        public void VXLoginCallBack(string code)
        {
            RequestServer("wxlogin", MessageDefine.LoginFish, "code=" + code, true);
        }

        /// <summary>
        /// 激励视频开始回调，广告SDK调用
        /// </summary>
        public void RewardVideoStartCallBack(string msg)
        {
            VideoInfo.SetTimerStart();
            VideoInfo.show_stime = GlobalOperate.GetTimeStampLong();
        }

        /// <summary>
        /// 激励视频播放完成回调，广告SDK调用，上报ecpm
        /// </summary>
        public void RewardVideoEndCallBack(string ecpm)
        {
            VideoInfo.show_etime = GlobalOperate.GetTimeStampLong();
            VideoInfo.timer_end = VideoInfo.show_etime;
            VideoInfo.SetTimerEnd();
            VideoInfo.ecpm = ecpm;
            RequestServer("addPreEcpm", MessageDefine.AddPreEcpm, "ecpm=" + ecpm + "&video_point=" + VideoInfo.video_point, true);
        }

        /// <summary>
        /// Sends jwt, then parm, to serverUrl + serverName; the reply comes as the msgDefine event.
        /// </summary>
        public void RequestServer(string serverName, string msgDefine, string parm, bool isPost)
        {
            GlobalOperate.serverName = serverName;
            GlobalOperate.msgDefine = msgDefine;
            GlobalOperate.parmStr = parm;
            StringBuilder sbParm = new StringBuilder();
            // The jwt always goes first and is empty before login, because a missing key reads as
            // "": a parm of code=abc gives jwt=&code=abc.
            sbParm.Append("jwt=" + GlobalOperate.GetUserData("jwt"));
            if (!string.IsNullOrEmpty(parm))
            {
                sbParm.Append("&" + parm);
            }
            if (isPost)
            {
                // serverName is appended to serverUrl with nothing between them, so serverUrl must
                // end in a slash.
                StartCoroutine(Network.Post(serverUrl + serverName, sbParm, msgDefine));
            }
            else
            {
                StartCoroutine(Network.Get(serverUrl + serverName, sbParm, msgDefine));
            }
        }

        /// <summary>
        /// 上报异常请求（errcode 60001）
        /// </summary>
        public void MonitorRequest(string msg, string request)
        {
            // Both values are escaped so that an & or = inside them cannot split the form; a msg
            // of a&b is sent as a%26b.
            RequestServer("monitor", MessageDefine.Monitor, "msg=" + Uri.EscapeDataString(msg) + "&request=" + Uri.EscapeDataString(request), true);
        }
    }
}

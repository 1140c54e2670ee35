/*
 * Holds the user's server data as strings, by field name, in a static dictionary. Awake wires the
 * static panel handles and the login handler, so these statics work only after this component has
 * woken on the node that holds both panels. The login reply fills that dictionary, and
 * RequestServer then reads the jwt from it. A failed login lifts the login panel's mask and toasts
 * the server's message. Stamina is kept as text in PlayerPrefs, and ad calls go on to the SDK
 * dispatcher or the Android bridge.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using LitJson;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// On the UI node: the user's data from the server, the click gate, time stamps, stamina, the
    /// ad calls and the login reply.
    /// </summary>
    public class GlobalOperate : MonoBehaviour
    {
        public static GlobalOperate instance;

        public static GameObject UILoginPanel;
        public static GameObject UIMainPanel;

        //最近一次请求
        public static string serverName = "";
        public static string msgDefine = "";
        public static string parmStr = "";

        //用户信息，按字段名保存为字符串
        private static Dictionary<string, string> userData = new Dictionary<string, string>();

        //上一次接受点击的时间
        private float btnTime = -1;

        void Awake()
        {
            instance = this;
            UILoginPanel = transform.Find("UILoginPanel").gameObject;
            UIMainPanel = transform.Find("UIMainPanel").gameObject;
            EventMsgMgr.RegisterEvent(MessageDefine.LoginFish, LoginFishCallBack);
        }

        void OnDestroy()
        {
            EventMsgMgr.RemoveEvent(MessageDefine.LoginFish, LoginFishCallBack);
        }

        /// <summary>
        /// errcode 0 keeps the user and the jwt and goes from the login panel to the main panel.
        /// </summary>
        private void LoginFishCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log("LoginFishCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            // errcode must read as an integer; anything int.Parse rejects throws here and leaves
            // both panels as they were.
            if (int.Parse(errcode) == 0)
            {
                SetUserInfo(JsonOperation.GetJsonForUser(msg));
                // This is written after the user fields, so this jwt wins over any jwt field the
                // user object carries.
                SetUserData("jwt", JsonOperation.GetJsonDataForJwt(msg, "jwt"));
                UILoginPanel.SetActive(false);
                UIMainPanel.SetActive(true);
            }
            else
            {
                UILoginPanel.GetComponent<UILoginPanel>().SetMaskUI(false);
                ToastManager.Instance.ShowToast(JsonOperation.GetJsonData(msg, "errmsg"));
            }
        }

        public static string GetUserData(string key)
        {
            string value;
            // A missing key reads as "", never null.
            return userData.TryGetValue(key, out value) ? value : "";
        }

        public static void SetUserData(string key, string value)
        {
            userData[key] = value;
        }

        /// <summary>
        /// Merges every field of the server's user into the user data.
        /// </summary>
        public static void SetUserInfo(JsonData user)
        {
            // Only keys present in this reply change. A key it lacks keeps its earlier value, and
            // a key already stored is overwritten.
            foreach (string key in user.Keys)
            {
                SetUserData(key, user[key].ToString());
            }
        }

        public static void SetUIID(UILabel label)
        {
            label.text = "ID:" + GetUserData("id");
        }

        /// <summary>
        /// Click gate: false within 0.5 s of the last accepted tap.
        /// </summary>
        public static bool SetIsCanBtn()
        {
            // A btnTime of -1 means no tap has been accepted yet. If a tap was taken at 10.0 s, a
            // tap at 10.3 s gets false and leaves btnTime alone, so one at 10.6 s passes.
            if (instance.btnTime >= 0 && Time.time - instance.btnTime < 0.5f)
            {
                return false;
            }
            instance.btnTime = Time.time;
            return true;
        }

        //当前时间戳，毫秒
        public static string GetTimeStampLong()
        {
            return Network.ConvertDateTimeLong(DateTime.Now).ToString();
        }

        /// <summary>
        /// 广告冷却时间，秒
        /// </summary>
        public long GetGuangGaoCD()
        {
            string cd = GetUserData("guanggao_jiange_cd_t");
            // An absent or empty value means no cooldown (0); any other text must parse as a whole
            // number.
            if (string.IsNullOrEmpty(cd))
            {
                return 0;
            }
            return long.Parse(cd);
        }

        public static string GetTiLi()
        {
            return PlayerPrefs.GetString("software_tili");
        }

        /// <summary>
        /// 体力变化：体力视频加5，红包视频减1
        /// </summary>
        public static void SetTiLiByPoint()
        {
            int change = 0;
            if (VideoInfo.GetVideoPoint() == 1)
            {
                change = 5;
            }
            else if (VideoInfo.GetVideoPoint() == 2)
            {
                change = -1;
            }
            if (change != 0)
            {
                // The stored text must already be an integer. "12" becomes "17" after point 1 and
                // "11" after point 2. There is no floor, so "0" goes to "-1".
                int tili = int.Parse(GetTiLi()) + change;
                PlayerPrefs.SetString("software_tili", tili.ToString());
            }
        }

        public static void SetMainUIRefresh()
        {
            UIMainPanel.GetComponent<UIMainPanel>().SetUIInfo();
        }

        public static string GetCoinData2()
        {
            return GetUserData("cashnum");
        }

        //插屏广告
        public static void ShowChaQuanPing(int index)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("interstitial_show");
        }

        public static void ShowHideADView(bool isHide, bool second = false)
        {
            // second travels as bool's text, True or False, and the hide-or-show choice travels as
            // the type argument.
            AndroidUnity.au.UnityCallAndroid("UnityCallAndroid", isHide ? "HideADView" : "ShowADView", second.ToString());
        }
    }
}

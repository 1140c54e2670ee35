/*
 * Holds the ad unit IDs and ad-network constants as static fields that any code can read; InitAd
 * fills the ID fields and marks the class as initialised.
 */
using UnityEngine;

namespace ET
{
    ////广告类
    public class AdInfo
    {


        /// <summary>
        /// False until InitAd runs; only InitAd sets it, and nothing in this class sets it back to
        /// false.
        /// </summary>
        public static bool isInit = false;

        public static string AppID = "";
        /// <summary>
        /// 激励
        /// </summary>
        public static string JL = "";

        /// <summary>
        /// 插屏
        /// </summary>
        public static string CP = "";

        /// <summary>
        /// 横幅
        /// </summary>
        public static string XX = "";

        /// <summary>
        /// 开屏
        /// </summary>
        public static string BN = "";

        /// <summary>
        /// 视频暂定 前期使用插屏广告
        /// </summary>
        public static string KP = "";

        public static string CQP = "";

        /// <summary>
        /// Fixed keys naming ad networks. They are readonly, so they cannot be reassigned at
        /// runtime, unlike the ID fields above.
        /// </summary>
        public static readonly string CUSTOM_DATA_KEY_PANGLE = "pangle";
        public static readonly string CUSTOM_DATA_KEY_GDT = "gdt";
        public static readonly string CUSTOM_DATA_KEY_KS = "ks";
        public static readonly string CUSTOM_DATA_KEY_BAIDU = "baidu";
        public static readonly string CUSTOM_DATA_KEY_SIGMOB = "sigmob";
        public static readonly string CUSTOM_DATA_KEY_KLEVIN = "klevin";
        public static readonly string CUSTOM_DATA_KEY_ADMOB = "admob";
        public static readonly string CUSTOM_DATA_KEY_MINTEGRAL = "mintegral";

        public static readonly string CUSTOM_DATA_KEY_UNITY = "unity";

        //    // 穿山甲原生广告模板渲染广点通原生广告时使用的TAG
        public static readonly string TT_GDT_NATIVE_VIEW_TAG = "tt_gdt_developer_view";
        public static readonly string TT_GDT_NATIVE_ROOT_VIEW_TAG = "tt_gdt_developer_view_root";
        public static readonly string TT_GDT_NATIVE_LOGO_VIEW_TAG = "tt_gdt_developer_view_logo";
        public static readonly string TT_ADMOB_NATIVE_VIEW_ROOT_TAG = "tt_admob_native_view_root_tag";
        public static readonly string TT_ADMOB_NATIVE_VIEW_TAG = "tt_admob_native_view_tag";


        /// <summary>
        /// The parameters share names with the static fields, so each assignment needs the AdInfo
        /// prefix; without it the values would go into the parameters and the fields would keep
        /// their old values. No argument is checked, so null or empty IDs are stored as given, and
        /// the result is always true.
        /// </summary>
        public static bool InitAd(string AppID, string JL, string CP, string XX, string BN, string KP, string CQP)
        {
            AdInfo.AppID = AppID;
            AdInfo.JL = JL;
            AdInfo.CP = CP;
            AdInfo.XX = XX;
            AdInfo.BN = BN;
            AdInfo.KP = KP;
            AdInfo.CQP = CQP;
            return isInit = true;
        }

    }
}

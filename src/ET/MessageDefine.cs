/*
 * Gathers named strings for requests, callbacks, ad actions and report keys as public static
 * fields. The class has no methods, and its regions only group the names.
 */
using System;
using UnityEngine;
namespace ET
{
    /// <summary>
    /// The fields are plain static, not const or readonly, so any code can reassign one and every
    /// later reader sees the new value. Most values equal their field name, but several do not:
    /// AddPreEcpm holds "addPreEcpm", GetUserChanel holds "getUserChannelList" and VideoShan holds
    /// "videoshan". Matching must therefore use the value, not the field name, and ordinary string
    /// equality is case-sensitive, so "Poll" would not match the "poll" held by Poll. String and
    /// string in the declarations are the same type.
    /// </summary>
    public class MessageDefine
    {








        #region 提现部分重新制作2021年12月14日

        //监听网络请求
        public static String Monitor = "Monitor";
        //请求是否获得提现信息
        public static String TiXianGetValue = "TiXianGetValue";
        //请求二次提现信息
        public static String TiXianPrerious = "TiXianPrerious";
        //请求提现 看视频 领red包
        public static String TiXianCheckVideoCount = "TiXianCheckVideoCount";
        #endregion


        #region 开始游戏回调返回消息定义
        //游戏开始重新登录，获取账户余额积分
        public static String LoginFish = "LoginFish";

        /// <summary>
        /// 视频播放成功之后领取红包的接口
        /// </summary>
        public static String CheckVideoCount = "CheckVideoCount";
        /// <summary>
        /// 周冲送红包弹窗
        /// </summary>
        public static String GiveWeathRedPacket = "GiveWeathRedPacket";

        /// <summary>
        /// 看视频获得体力的接口
        /// </summary>
        public static String LookVideoGetTiLi = "LookVideoGetTiLi";

        /// <summary>
        /// 获得的发送的消息定义
        /// </summary>
        public static String GetValue = "GetValue";


        /// <summary>
        /// 获得配置文件HZLFirst 接口
        /// </summary>
        public static String GetConfig = "GetConfig";


        /// <summary>
        /// 获得IdentitySwitch 接口  -取消审核使用
        /// </summary>
        public static String GetIdentitySwitch= "GetIdentitySwitch";

        /// <summary>
        /// 获得广告开关 接口 - 控制那个广告显示
        /// </summary>
        public static String GetAdPos = "GetAdPos";
        #endregion


        #region 广告预期、数据上报
        /// <summary>
        /// 广告预估
        /// </summary>
        public static String AddPreEcpm = "addPreEcpm";
        /// <summary>
        /// 发送时间
        /// </summary>
        public static String SendTime = "sendTime";

        /// <summary>
        /// 广告点击回调
        /// </summary>
        public static String InsertGuangGaoEcpm = "insertGuangGaoEcpm";


        //是否可以提现
        /// <summary>
        /// 是否可以提现
        /// </summary>
        public static String IsDoCash = "isDoCash";

        //提现记录
        public static String Cashlog = "cashlog";

        //提现
        public static String Docash = "docash";

        //任务列表
        public static String GetMissionList = "getMissionList";

        //任务提现
        public static String MissionCash = "missionCash";

        //签到列表
        public static String GetSignList = "getSignList";

        //轮询
        public static String Poll = "poll";

        //记录列表
        public static String Cashlist = "cashlist";

        #endregion

        //设置红包
        public static String SetHongBao = "SetHongBao";

        //渠道管控字段
        public static String GetUserChanel = "getUserChannelList";


        //视频闪字段
        public static String VideoShan = "videoshan";

        //清屏功能字段
        public static String Clearance = "clearance";


        #region 对外提供的所有字段

        //开始游戏
        public static String StartGame = "StartGame";

        //点击进入登录页面
        public static String EnterLogin = "EnterLogin";

        //进入游戏首页
        public static String EnterMain = "EnterMain";

        //安卓返回主页回调消息
        public static String FinishMain = "FinishMain";

        //播放红包掉落动画
        public static String StartHBAnimation ="StartHBAnimation";

        //热云上报
        public static String XianShiGO="XianShiGO";


        #endregion




        #region  广告接口


        //开始横幅广告
        public static string ADBanner = "ADBanner";

        //开始插屏广告
        public static string ADInsteritial = "ADInsteritial";


        //开始原生横幅广告
        public static string ADNativeBanner = "ADNativeBanner";

        //开始广告视频
        public static string ADVideo = "ADVideo";


        //开始原生广告
        public static string ADNative = "ADNative";
        //初始化广告
        public static string ADInitSDK = "ADInitSDK";

        #endregion




    }
}

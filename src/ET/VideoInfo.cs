/*
 * Keeps the state of one video view and of the cash-out cooldown in static fields shared across
 * the game. Timestamps come from GlobalOperate.GetTimeStampLong as strings and are parsed with
 * long.Parse, and the cooldown arithmetic treats them as milliseconds. SetTimerStart must run
 * before SetTimerEnd for a duration to be computed, and SetClear resets most of the per-view
 * fields between views.
 */
using UnityEngine;

namespace ET
{
    //看视频需要用到的字段
    public class VideoInfo
    {

        #region 首页提现部分
        //提现部分 CD 15秒
        public static long TiXian_CD = 1000 * 15;
        /// <summary>
        /// Zero until SetTiXianTime runs, so GetTiXianCD reports the cooldown as passed for any
        /// current time above 15000.
        /// </summary>
        public static long tx_previous_time = 0;
        public static string guanggao_type = "GroMore";
        public static string hongBaoId="";
        public static string is_low="";
        public static string key="";
        public static string mCpm="";
        public static string id="";
        public static string show_stime="";
        public static string video_point = "caishenhongbao";
        public static string ecpm="";
        public static int isOnClick=0;
        public static string pkg="";
        public static int is_jump=0;
        public static string reqBiddingType="";
        public static string requestId="";
        public static string platformName="";
        public static long video_time=-1;
        public static string show_etime = "";
        public static string aid="";
        public static string qid="";
        public static string timer_start="";
        public static string timer_end ="";
        public static int videoPoint = -1;
        public static long time=0;
        public static long show_etime_point = 0;
        #endregion

        /// <summary>
        /// 设置提现cd 下一次时间
        /// </summary>
        public static void SetTiXianTime()
        {
            tx_previous_time = long.Parse(GlobalOperate.GetTimeStampLong());
        }



        /// <summary>
        /// 第二次进入首页调用！
        /// 用来判断 15秒 cd时间是否过了
        /// </summary>
        /// <returns></returns>
        public static bool GetTiXianCD()
        {
            long currentTime = long.Parse(GlobalOperate.GetTimeStampLong());
            // The comparison is strict: at exactly tx_previous_time + 15000 this returns false,
            // while GetTiXianWaitTime already returns 0.
            if (currentTime > (tx_previous_time + TiXian_CD))
            {
                return true;
            }
            return false;
        }





        /// <summary>
        /// 获取提现CD 继续需要等待多少秒
        /// </summary>
        /// <returns></returns>
        public static int GetTiXianWaitTime()
        {
            long currentTime = long.Parse(GlobalOperate.GetTimeStampLong());
            if (currentTime < (tx_previous_time + TiXian_CD))
            {
                // The remaining milliseconds are divided by 1000 and the cast truncates: a last
                // time of 100000 and a current time of 106500 leave 8500 ms, so 8 is returned, not
                // 9.
                return (int)Mathf.Abs((float)(tx_previous_time + TiXian_CD - currentTime) / 1000);
            }
            return 0;
        }

        
        /// <summary>
        /// Not every field goes back to its initial value. mCpm becomes "-1" and video_point
        /// becomes "" instead of "caishenhongbao", while guanggao_type, tx_previous_time, time and
        /// show_etime_point keep their current values.
        /// </summary>
        public static void SetClear()
        {
            VideoInfo.hongBaoId="";
            VideoInfo.key="";
            VideoInfo.mCpm="-1";
            VideoInfo.id="";
            VideoInfo.show_stime="";
            VideoInfo.video_point="";
            VideoInfo.ecpm="";
            VideoInfo.isOnClick=0;
            VideoInfo.pkg = "";
            VideoInfo.is_jump = 0;
            VideoInfo.reqBiddingType = "";
            VideoInfo.requestId = "";
            VideoInfo.platformName = "";
            VideoInfo.video_time = -1;
            VideoInfo.show_etime = "";
            VideoInfo.aid = "";
            VideoInfo.qid = "";
            VideoInfo.timer_start="";
            VideoInfo.timer_end="";
            VideoInfo.videoPoint=-1;
        }
        /// <summary>
        /// Stores the index as given. Indexes 0, 2 and 3 all map to "caishenhongbao" and 1 maps to
        /// "tili"; any other index leaves video_point unchanged.
        /// </summary>
        public static void SetVideoPoint(int index=0){
            VideoInfo.videoPoint=index;
            if(index==0){
                VideoInfo.video_point="caishenhongbao";
            }else if(index==1){
                VideoInfo.video_point="tili";
            }else if(index==2){
                VideoInfo.video_point="caishenhongbao";
            }else if(index==3){
                VideoInfo.video_point="caishenhongbao";
            }
        }

        public static int GetVideoPoint(){
            return videoPoint;
        }
        
        /// <summary>
        /// 视频开始时间
        /// </summary>
        public static void SetTimerStart()
        {
            timer_start=GlobalOperate.GetTimeStampLong();
        }

        /// <summary>
        /// 视频结束时间
        /// </summary>
        public static void SetTimerEnd()
        {
            // show_etime_point is taken now, but the duration uses timer_end, which this method
            // reads and does not set. timer_end must hold a number whenever timer_start is set, or
            // long.Parse throws. With no start time the duration is -1.
            show_etime_point = long.Parse(GlobalOperate.GetTimeStampLong());
            if(!string.IsNullOrEmpty(timer_start)){
                time=long.Parse(timer_end)-long.Parse(timer_start);
            }else{
                time=-1;
                
            }
            video_time=time;
        }
    }
}

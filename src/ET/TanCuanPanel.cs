/*
 * Drives five NGUI pop-up panels and the reward-video flow behind their buttons. Awake finds each
 * panel and its buttons by child path and wires the click handlers. The ShowPanelBy methods open a
 * panel in one of two states: the LingQu state with a claim button, or the ShouXia state that
 * shows a "+amount" label. A claim click passes the gates and then requests checkVideoCount.
 * Server replies then chain through the EventMsgMgr callbacks: ad display, ecpm reporting, and
 * finally the reward request, whose result re-enters SetShowXiaShowPanel. Along the way these
 * callbacks share state in the static VideoInfo fields and in the ad script's isLoading flag.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ET
{
    public class TanCuanPanel : MonoBehaviour
    {
        /// <summary>
        /// Awake assigns this, so other code reaches the panel through the static; it holds
        /// whichever instance woke most recently.
        /// </summary>
        public static TanCuanPanel tanCuanScript;
        /// <summary>
        /// The five panel roots and the ad-wait overlay. Awake fills them by child name, so any
        /// values set in the inspector are overwritten.
        /// </summary>
        public GameObject goPanel1;
        public GameObject goPanel2;
        public GameObject goPanel3;
        public GameObject goPanel4;
        public GameObject goPanel5;
        public GameObject AdWaitPanel;

        /// <summary>
        /// Suffix _1 marks the claim button in each panel's LingQu state, and suffix _2 marks the
        /// button in its ShouXia state.
        /// </summary>
        public UIButton tiXianBtn1_1;
        public UIButton tiXianBtn2_1;
        public UIButton tiXianBtn3_1;
        public UIButton tiXianBtn4_1;
        public UIButton tiXianBtn5_1;
        public UIButton tiXianBtn1_2;
        public UIButton tiXianBtn2_2;
        public UIButton tiXianBtn3_2;
        public UIButton tiXianBtn4_2;
        public UIButton tiXianBtn5_2;


        public UIButton closeBtn1;
        public UIButton closeBtn2;
        public UIButton closeBtn3;
        public UIButton closeBtn4;
        public UIButton closeBtn5;

        public int index = -1;
        public int isJaShuJiaoShui = -1;
        // The running wait countdown, so that a new one stops it first.
        private IEnumerator adWaitEvent;
        /// <summary>
        /// Every Find below assumes the named child exists; a missing path makes the chained
        /// .gameObject or GetComponent call throw, and Awake stops before any handlers are wired.
        /// </summary>
        private void Awake()
        {
            tanCuanScript = this;

            goPanel1 = gameObject.transform.Find("Panel1").gameObject;
            goPanel2 = gameObject.transform.Find("Panel2").gameObject;
            goPanel3 = gameObject.transform.Find("Panel3").gameObject;
            goPanel4 = gameObject.transform.Find("Panel4").gameObject;
            goPanel5 = gameObject.transform.Find("Panel5").gameObject;
            AdWaitPanel = gameObject.transform.Find("AdWaitPanel").gameObject;

            tiXianBtn1_1 = goPanel1.transform.Find("LingQuPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn2_1 = goPanel2.transform.Find("LingQuPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            // Panels 3 and 5 keep their claim button directly under the panel root rather than
            // under LingQuPanel, matching how ShowPanelByLingQu3/5 and ShowPanelByShowXia3/5
            // toggle it.
            tiXianBtn3_1 = goPanel3.transform.Find("TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn4_1 = goPanel4.transform.Find("LingQuPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn5_1 = goPanel5.transform.Find("TiXianBtn").gameObject.GetComponent<UIButton>();


            tiXianBtn1_2 = goPanel1.transform.Find("ShouXiaPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn2_2 = goPanel2.transform.Find("ShouXiaPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn3_2 = goPanel3.transform.Find("ShouXiaPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn4_2 = goPanel4.transform.Find("ShouXiaPanel/TiXianBtn").gameObject.GetComponent<UIButton>();
            tiXianBtn5_2 = goPanel5.transform.Find("ShouXiaPanel/TiXianBtn").gameObject.GetComponent<UIButton>();

            closeBtn1 = goPanel1.transform.Find("CloseBtn").gameObject.GetComponent<UIButton>();
            closeBtn2 = goPanel2.transform.Find("CloseBtn").gameObject.GetComponent<UIButton>();
            closeBtn3 = goPanel3.transform.Find("CloseBtn").gameObject.GetComponent<UIButton>();
            closeBtn4 = goPanel4.transform.Find("CloseBtn").gameObject.GetComponent<UIButton>();
            closeBtn5 = goPanel5.transform.Find("CloseBtn").gameObject.GetComponent<UIButton>();

            // Assigning onClick rather than adding to it replaces any earlier handler on the same
            // button, so each button ends up with exactly one handler from this class.
            UIEventListener.Get(tiXianBtn1_1.gameObject).onClick = TiXianOnClick1;
            UIEventListener.Get(tiXianBtn2_1.gameObject).onClick = TiXianOnClick2;
            UIEventListener.Get(tiXianBtn3_1.gameObject).onClick = TiXianOnClick3;
            UIEventListener.Get(tiXianBtn4_1.gameObject).onClick = TiXianOnClick4;
            UIEventListener.Get(tiXianBtn5_1.gameObject).onClick = TiXianOnClick5;


            UIEventListener.Get(tiXianBtn1_2.gameObject).onClick = ShowXiaOnClick1;
            UIEventListener.Get(tiXianBtn2_2.gameObject).onClick = ShowXiaOnClick2;
            UIEventListener.Get(tiXianBtn3_2.gameObject).onClick = ShowXiaOnClick3;
            UIEventListener.Get(tiXianBtn4_2.gameObject).onClick = ShowXiaOnClick4;
            UIEventListener.Get(tiXianBtn5_2.gameObject).onClick = ShowXiaOnClick5;

            UIEventListener.Get(closeBtn1.gameObject).onClick = CloseOnClick1;
            UIEventListener.Get(closeBtn2.gameObject).onClick = CloseOnClick2;
            UIEventListener.Get(closeBtn3.gameObject).onClick = CloseOnClick3;
            UIEventListener.Get(closeBtn4.gameObject).onClick = CloseOnClick4;
            UIEventListener.Get(closeBtn5.gameObject).onClick = CloseOnClick5;
        }

        /// <summary>
        /// Shows a ten-second countdown overlay while the reward video loads, polling once per
        /// second. It ends early when the ad becomes ready, and on Android it then re-requests
        /// checkVideoCount so that the reply reaches ShowRewardNormalV with the ad loaded and
        /// dispatches reward_show.
        /// </summary>
        public IEnumerator AdWaitEvent()
        {
            float baseTime = 10;
            float countDown = 10;
            UILabel label = AdWaitPanel.transform.Find("Label").gameObject.GetComponent<UILabel>();
            label.text = "广告加载中，等待" + baseTime + "秒";
            AdWaitPanel.gameObject.SetActive(true);
            // The loop runs i = 1..10, so countDown steps 9, 8, … 0. The label shows 9 down to 1,
            // and at i = 10 countDown is 0, which takes the else branch and hides the overlay
            // without showing an ad.
            for (int i = 1; i <= 10; i++)
            {
                yield return new WaitForSeconds(1);
                countDown = baseTime - i;
                if (countDown > 0)
                {
                    label.text = "广告加载中，等待" + (int)countDown + "秒";
                    // Readiness needs all three of the ad script's conditions; isLoading == 2 is
                    // the same value ShowRewardNormalV treats as loaded.
                    if (ByteDance.Union.ABURewardVideoAd.isReady() && ByteDance.Union.AdFunctionScript.rewardVideoAdLoadSuccess && ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading == 2)
                    {
                        AdWaitPanel.gameObject.SetActive(false);
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            RequestGetCheckVideoCount();
                        }
                        break;
                    }
                }
                else
                {
                    // The countdown ran out without the ad becoming ready; the overlay is simply
                    // hidden, with no retry or message.
                    AdWaitPanel.gameObject.SetActive(false);
                    break;
                }
            }
        }

        /// <summary>
        /// Opens panel 1 in its claim state. It first hides the banner, turns on the ad view and
        /// rolls for a delayed interstitial, then activates the LingQu child and deactivates the
        /// ShouXia child before the panel itself.
        /// </summary>
        public void ShowPanelByLingQu1()
        {
            // When accountstatus is 2, nothing is shown at all. int.Parse throws if the stored
            // value is null or not numeric.
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
            {
                return;
            }
            GlobalOperate.SetUIID(goPanel1.transform.Find("LingQuPanel/PlayerID").GetComponent<UILabel>());
            GlobalOperate.SetUIID(goPanel1.transform.Find("PlayerID").GetComponent<UILabel>());
            BannerAdMng.CloseBanner();
            GlobalOperate.ShowHideADView(true);

            // The roll happens on every open, so an interstitial may start (after the
            // videoInsertTime delay) while the panel is visible.
            SetShowAdByRate();
            goPanel1.transform.Find("LingQuPanel").gameObject.SetActive(true);
            goPanel1.transform.Find("ShouXiaPanel").gameObject.SetActive(false);
            goPanel1.SetActive(true);
        }

        public void ShowPanelByLingQu2()
        {
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
            {
                return;
            }
            GlobalOperate.SetUIID(goPanel2.transform.Find("LingQuPanel/PlayerID").GetComponent<UILabel>());
            GlobalOperate.SetUIID(goPanel2.transform.Find("PlayerID").GetComponent<UILabel>());

            BannerAdMng.CloseBanner();
            GlobalOperate.ShowHideADView(true);
            SetShowAdByRate();
            goPanel2.transform.Find("LingQuPanel").gameObject.SetActive(true);
            goPanel2.transform.Find("ShouXiaPanel").gameObject.SetActive(false);
            goPanel2.SetActive(true);
        }

        public void ShowPanelByLingQu3()
        {
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
            {
                return;
            }
            // Panel 3 has no LingQu child; its claim state is made by hiding the SpriteHB/Label
            // pair and showing the root TiXianBtn, which ShowPanelByShowXia3 reverses.
            GlobalOperate.SetUIID(goPanel3.transform.Find("PlayerID").GetComponent<UILabel>());

            BannerAdMng.CloseBanner();
            GlobalOperate.ShowHideADView(true);
            SetShowAdByRate();
            goPanel3.transform.Find("SpriteHB").gameObject.SetActive(false);
            goPanel3.transform.Find("Label").gameObject.SetActive(false);
            goPanel3.transform.Find("TiXianBtn").gameObject.SetActive(true);
            goPanel3.transform.Find("ShouXiaPanel").gameObject.SetActive(false);
            goPanel3.SetActive(true);
        }

        /// <summary>
        /// Unlike the other four, panel 4 skips the accountstatus gate, the banner and ad-view
        /// calls and the ad roll, and always labels the reward "+5".
        /// </summary>
        public void ShowPanelByLingQu4()
        {
            GlobalOperate.SetUIID(goPanel4.transform.Find("LingQuPanel/PlayerID").GetComponent<UILabel>());
            GlobalOperate.SetUIID(goPanel4.transform.Find("PlayerID").GetComponent<UILabel>());
            goPanel4.transform.Find("LingQuPanel/Label").GetComponent<UILabel>().text = "+5";
            goPanel4.transform.Find("LingQuPanel/Label").gameObject.SetActive(true);

            goPanel4.transform.Find("LingQuPanel").gameObject.SetActive(true);
            goPanel4.transform.Find("ShouXiaPanel").gameObject.SetActive(false);
            goPanel4.SetActive(true);
        }

        public void ShowPanelByLingQu5()
        {
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
            {
                return;
            }
            GlobalOperate.SetUIID(goPanel5.transform.Find("PlayerID").GetComponent<UILabel>());
            BannerAdMng.CloseBanner();
            GlobalOperate.ShowHideADView(true);
            SetShowAdByRate();
            goPanel5.transform.Find("SpriteHB").gameObject.SetActive(false);
            goPanel5.transform.Find("Label").gameObject.SetActive(false);
            goPanel5.transform.Find("TiXianBtn").gameObject.SetActive(true);
            goPanel5.transform.Find("ShouXiaPanel").gameObject.SetActive(false);
            goPanel5.SetActive(true);
        }

        /// <summary>
        /// Switches panel 1 to its result state showing "+hb"; an empty or null hb is shown as
        /// "+0". The panel's own active state is left unchanged, so this only has an effect once
        /// ShowPanelByLingQu1 has opened it.
        /// </summary>
        public void ShowPanelByShowXia1(string hb)
        {
            if (string.IsNullOrEmpty(hb))
            {
                hb = "0";
            }
            GlobalOperate.SetUIID(goPanel1.transform.Find("ShouXiaPanel/PlayerID").GetComponent<UILabel>());
            goPanel1.transform.Find("ShouXiaPanel/Label").GetComponent<UILabel>().text = "+" + hb;
            goPanel1.transform.Find("ShouXiaPanel").gameObject.SetActive(true);
            goPanel1.transform.Find("LingQuPanel").gameObject.SetActive(false);


        }

        /// <summary>
        /// 设置关闭按钮后广告展示的概率
        /// </summary>
        public void SetShowAdByRate()
        {
            // Reads the percentage threshold from user data; a missing value becomes 0. int.Parse
            // throws on a non-integer string such as "30.5".
            string videoInsertRate = GlobalOperate.GetUserData("videoInsertRate");
            if (string.IsNullOrEmpty(videoInsertRate))
            {
                videoInsertRate = "0";
            }
            int rate = int.Parse(videoInsertRate);
            // With integer arguments Random.Range excludes the upper bound, so the roll is 1..99.
            int rangeIndex = UnityEngine.Random.Range(1, 100);
            Debug.Log("SetShowAdByRate：设定概率为" + videoInsertRate + "实际获取的概率为：" + rangeIndex);
            // The ad coroutine starts only when the roll exceeds rate. With rate 30, rolls 31..99
            // start it (69 of 99 outcomes); rate 0 starts it every time, and rate 99 or more never
            // does.
            if (rangeIndex > rate)
            {
                StartCoroutine(ShowAd());
            }
        }

        /// <summary>
        /// Waits videoInsertTime seconds, then asks GlobalOperate to show the interstitial. A
        /// missing setting waits 1 second, and "2.5" waits 2.5 seconds; float.Parse throws on a
        /// non-numeric value before the wait begins.
        /// </summary>
        private IEnumerator ShowAd()
        {
            string videoInsertTime = GlobalOperate.GetUserData("videoInsertTime");
            if (string.IsNullOrEmpty(videoInsertTime))
            {
                videoInsertTime = "1";
            }
            Debug.Log("SetShowAdByRate：rate" + videoInsertTime);
            float rt = float.Parse(videoInsertTime);
            yield return new WaitForSeconds(rt);
            Debug.Log("SetShowAdByRate：rate--->" + videoInsertTime);
            GlobalOperate.ShowChaQuanPing(0);
            Debug.Log("SetShowAdByRate：rate--->" + videoInsertTime);
        }
        /// <summary>
        /// Same as ShowPanelByShowXia1 but for panel 2, with an extra debug log of the amount.
        /// </summary>
        public void ShowPanelByShowXia2(string hb)
        {
            if (string.IsNullOrEmpty(hb))
            {
                hb = "0";
            }
            Debug.Log("xxxxxxxxx42222222222224" + hb);
            GlobalOperate.SetUIID(goPanel2.transform.Find("ShouXiaPanel/PlayerID").GetComponent<UILabel>());
            goPanel2.transform.Find("ShouXiaPanel/Label").GetComponent<UILabel>().text = "+" + hb;
            goPanel2.transform.Find("ShouXiaPanel").gameObject.SetActive(true);
            goPanel2.transform.Find("LingQuPanel").gameObject.SetActive(false);

        }

        /// <summary>
        /// Reverses ShowPanelByLingQu3: hides the claim button, writes "+hb" into the root Label
        /// and shows it with SpriteHB plus the ShouXia child. hb is used as given, so null shows
        /// just "+".
        /// </summary>
        public void ShowPanelByShowXia3(string hb)
        {
            goPanel3.transform.Find("TiXianBtn").gameObject.SetActive(false);
            goPanel3.transform.Find("Label").GetComponent<UILabel>().text = "+" + hb;
            goPanel3.transform.Find("SpriteHB").gameObject.SetActive(true);
            goPanel3.transform.Find("Label").gameObject.SetActive(true);
            goPanel3.transform.Find("ShouXiaPanel").gameObject.SetActive(true);
        }

        /// <summary>
        /// Panel 4's amount defaults to "5" when empty, matching the "+5" that ShowPanelByLingQu4
        /// shows.
        /// </summary>
        public void ShowPanelByShowXia4(string tili)
        {
            if (string.IsNullOrEmpty(tili))
            {
                tili = "5";
            }
            GlobalOperate.SetUIID(goPanel4.transform.Find("ShouXiaPanel/PlayerID").GetComponent<UILabel>());
            goPanel4.transform.Find("ShouXiaPanel/Label").GetComponent<UILabel>().text = "+" + tili;
            goPanel4.transform.Find("ShouXiaPanel").gameObject.SetActive(true);
            goPanel4.transform.Find("LingQuPanel").gameObject.SetActive(false);

        }

        /// <summary>
        /// Mirror of ShowPanelByShowXia3 for panel 5, including no default for an empty hb.
        /// </summary>
        public void ShowPanelByShowXia5(string hb)
        {
            goPanel5.transform.Find("TiXianBtn").gameObject.SetActive(false);
            goPanel5.transform.Find("Label").GetComponent<UILabel>().text = "+" + hb;
            goPanel5.transform.Find("SpriteHB").gameObject.SetActive(true);
            goPanel5.transform.Find("Label").gameObject.SetActive(true);
            goPanel5.transform.Find("ShouXiaPanel").gameObject.SetActive(true);
        }

        /// <summary>
        /// Routes a reward amount to whichever panel is currently active. Panels are checked in
        /// order 1 to 5, so if several are active only the lowest-numbered one is updated. With
        /// isShow false no panel changes, but the Android ad steps below still run.
        /// </summary>
        public void SetShowXiaShowPanel(string hb, bool isShow = false)
        {
            if (isShow)
            {
                if (goPanel1.activeSelf)
                {
                    ShowPanelByShowXia1(hb);
                }
                else if (goPanel2.activeSelf)
                {
                    ShowPanelByShowXia2(hb);
                }
                else if (goPanel3.activeSelf)
                {
                    ShowPanelByShowXia3(hb);
                }
                else if (goPanel4.activeSelf)
                {
                    ShowPanelByShowXia4(hb);
                }
                else if (goPanel5.activeSelf)
                {
                    ShowPanelByShowXia5(hb);
                }
            }


            // Only on Android does a reward result close the banner, show the ad view and roll for
            // an interstitial; in the editor only the panel update above happens.
            if (Application.platform == RuntimePlatform.Android)
            {
                BannerAdMng.CloseBanner();
                // Any exception from ShowHideADView is swallowed so the ad roll below still runs.
                try
                {
                    GlobalOperate.ShowHideADView(true);
                }
                catch (Exception)
                {

                }
                Debug.Log(" BannerAdMng.CloseBanner()   010" );
                SetShowAdByRate();
            }

        }
        /// <summary>
        /// Returns true once the ad cooldown has passed; otherwise it toasts the remaining whole
        /// seconds and returns false. Each claim path except panel 4 calls it before asking for a
        /// video.
        /// </summary>
        public bool CheckCD()
        {
            // GetGuangGaoCD gives the cooldown in seconds, while the timestamp and
            // show_etime_point are in milliseconds, hence the factor of 1000.
            long baseTime = GlobalOperate.instance.GetGuangGaoCD();
            long nowTime = long.Parse(GlobalOperate.GetTimeStampLong());
            // Positive time means now is past the end of the last video plus the cooldown. For
            // example, a cooldown of 30 with show_etime_point 1,000,000 and now 1,012,500 gives
            // 1,012,500 − 1,030,000 = −17,500.
            long time = nowTime - (VideoInfo.show_etime_point + baseTime * 1000);
            Debug.Log("MainListItemId.REWARD_SHOW----:" + baseTime);
            Debug.Log("MainListItemId.REWARD_SHOW----:" + VideoInfo.show_etime_point);
            Debug.Log("MainListItemId.REWARD_SHOW----:" + time);
            // Exactly zero counts as still cooling down and falls through to the toast.
            if (time > 0)
            {
                return true;
            }
            // Continuing the example, −17,500 / 1000 is −17.5, which the cast truncates to −17,
            // and Abs makes 17 seconds. Any remainder under one second truncates to 0.
            int ti = (int)(time / 1000f);
            ti = Mathf.Abs(ti);
            // Raises that 0 to 1, so the toast never asks the user to wait 0 seconds.
            if (ti == 0)
            {
                ti = 1;
            }
            ByteDance.Union.ToastManager.Instance.ShowToast("广告冷却中，请" + ti + "秒后尝试");
            return false;
        }

        /// <summary>
        /// Claim on panel 1. In order, the gates are GlobalOperate.SetIsCanBtn, the ad cooldown,
        /// and a stamina value above zero; each failure returns with no request sent.
        /// </summary>
        private void TiXianOnClick1(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!CheckCD())
            {
                return;
            }
            // GetTiLi must return an integer string; int.Parse throws otherwise.
            int n_tili = int.Parse(GlobalOperate.GetTiLi());
            if (n_tili <= 0)
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("体力不足，请在右上角增加体力！");
                return;
            }
            // Video point 2 later makes InsertGuangGaoEcpmCallBack send clearance before the
            // reward request.
            VideoInfo.SetVideoPoint(2);
            // Without a VideoInfo.key the getValue request is sent first; its reply goes to
            // TiXianPanel.TiXianGetValueCallBack, registered in OnEnable, rather than straight to
            // checkVideoCount.
            if (string.IsNullOrEmpty(VideoInfo.key))
            {
                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
            }
            else
            {
                RequestGetCheckVideoCount();
            }
        }

        /// <summary>
        /// Same gates and video point 2 as TiXianOnClick1.
        /// </summary>
        private void TiXianOnClick2(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!CheckCD())
            {
                return;
            }
            int n_tili = int.Parse(GlobalOperate.GetTiLi());
            if (n_tili <= 0)
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("体力不足，请在右上角增加体力！");
                return;
            }
            VideoInfo.SetVideoPoint(2);


            if (string.IsNullOrEmpty(VideoInfo.key))
            {
                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
            }
            else
            {
                RequestGetCheckVideoCount();
            }
        }

        /// <summary>
        /// Panel 3's claim has no stamina check and uses video point 0, which takes the direct
        /// giveWeathRedPacket branch in InsertGuangGaoEcpmCallBack.
        /// </summary>
        private void TiXianOnClick3(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!CheckCD())
            {
                return;
            }
            VideoInfo.SetVideoPoint(0);
            if (string.IsNullOrEmpty(VideoInfo.key))
            {
                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
            }
            else
            {
                RequestGetCheckVideoCount();
            }
        }

        /// <summary>
        /// Panel 4's claim shows no video. It only adds 5 to the locally stored software_tili,
        /// closes the panel and refreshes the main UI without a banner.
        /// </summary>
        private void TiXianOnClick4(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            // The first claim stores "5"; after that the stored value is parsed and raised by 5,
            // so "5" becomes "10".
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("software_tili")))
            {
                PlayerPrefs.SetString("software_tili", "5");
            }
            else
            {
                int tili = int.Parse(PlayerPrefs.GetString("software_tili"));
                tili = tili + 5;
                PlayerPrefs.SetString("software_tili", tili.ToString());
            }
            goPanel4.gameObject.SetActive(false);
            GlobalOperate.UIMainPanel.GetComponent<UIMainPanel>().SetUIInfoNoBanner();
        }

        /// <summary>
        /// Same flow as TiXianOnClick1 with a different stamina toast text.
        /// </summary>
        private void TiXianOnClick5(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!CheckCD())
            {
                return;
            }
            int n_tili = int.Parse(GlobalOperate.GetTiLi());
            if (n_tili <= 0)
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("您的体力不够，请获取体力。");
                return;
            }
            VideoInfo.SetVideoPoint(2);
            if (string.IsNullOrEmpty(VideoInfo.key))
            {
                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
            }
            else
            {
                RequestGetCheckVideoCount();
            }
        }

        /// <summary>
        /// Closing panels 1, 2, 3 and 5 undoes ShowPanelByLingQu: it hides the ad view and brings
        /// the banner back.
        /// </summary>
        private void CloseOnClick1(GameObject go)
        {
            goPanel1.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
        }

        private void CloseOnClick2(GameObject go)
        {
            goPanel2.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
        }

        private void CloseOnClick3(GameObject go)
        {
            goPanel3.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
        }

        /// <summary>
        /// Panel 4 never hid the banner or showed the ad view when opened, so its close restores
        /// neither.
        /// </summary>
        private void CloseOnClick4(GameObject go)
        {
            goPanel4.gameObject.SetActive(false);
        }

        private void CloseOnClick5(GameObject go)
        {
            goPanel5.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
        }


        /// <summary>
        /// The ShouXia buttons close the same way as the close buttons, and also start
        /// EffectManager's effect.
        /// </summary>
        private void ShowXiaOnClick1(GameObject go)
        {
            goPanel1.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
            EffectManager.Instance.StartPlay();
        }

        private void ShowXiaOnClick2(GameObject go)
        {
            goPanel2.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
            EffectManager.Instance.StartPlay();
        }

        private void ShowXiaOnClick3(GameObject go)
        {
            goPanel3.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
            EffectManager.Instance.StartPlay();
        }

        /// <summary>
        /// Panel 4 again skips the ad-view, banner and effect steps.
        /// </summary>
        private void ShowXiaOnClick4(GameObject go)
        {
            goPanel4.gameObject.SetActive(false);
        }

        private void ShowXiaOnClick5(GameObject go)
        {
            goPanel5.gameObject.SetActive(false);
            GlobalOperate.ShowHideADView(false);
            BannerAdMng.ShowBanner();
            EffectManager.Instance.StartPlay();
        }

        /// <summary>
        /// Ensures only one countdown runs; a second call restarts the ten seconds instead of
        /// running two overlapping loops that both toggle the overlay.
        /// </summary>
        public void SetAdWaitEvent()
        {
            if (adWaitEvent != null) StopCoroutine(adWaitEvent);
            // The coroutine comes from the static instance but is started on this component, so it
            // stops if this object is disabled or destroyed.
            StartCoroutine(adWaitEvent = tanCuanScript.AdWaitEvent());
        }
        /// <summary>
        /// Called after checkVideoCount succeeds, this shows the reward video or arranges to wait
        /// for it. isLoading acts as a three-state flag: 0 means no load has started, 1 means
        /// loading, and 2 means loaded.
        /// </summary>
        public void ShowRewardNormalV(Dictionary<string, string> dict = null)
        {
			
			Debug.Log("埋点信息：" + VideoInfo.videoPoint);

            // Only Android and the Windows editor are handled; on any other platform the call does
            // nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                // Fully ready: the ad script is told to play the reward video.
                if (ByteDance.Union.ABURewardVideoAd.isReady() && ByteDance.Union.AdFunctionScript.rewardVideoAdLoadSuccess && ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading == 2)
                {
                    ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.FunctionDispatch("reward_show");
                }
                else
                {
                    // A negative video point, which is never set from this file, leaves nothing to
                    // show and the call does nothing.
                    if (VideoInfo.videoPoint >= 0)
                    {
                        // First request: the state moves to 1, getValue is requested, and the
                        // countdown polls for readiness.
                        if (ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading == 0)
                        {
                            ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading = 1;
                            AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
                            SetAdWaitEvent();
                        }
                        else if (ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading == 1)
                        {
                            // A load is already in progress, so only the countdown restarts.
                            Debug.Log("稍等，广告还没有加载完成");
                            SetAdWaitEvent();
                        }
                        else
                        {
                            // Any other state (including 2 while isReady or the success flag is
                            // still false) dispatches reward_show anyway.
                            ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.FunctionDispatch("reward_show");
                        }
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // The editor has no ad, so it jumps straight to the reward request. Video point 1
                // goes to videoshan, and all others go to giveWeathRedPacket with empty id, aid
                // and qid.
                if (VideoInfo.videoPoint == 1)
                {
                    AndroidUnity.au.RequestServer("videoshan", MessageDefine.LookVideoGetTiLi, "", true);
                }
                else
                {
                    AndroidUnity.au.RequestServer("giveWeathRedPacket", MessageDefine.GiveWeathRedPacket, "id=" + "" + "&aid=" + "" + "&qid=" + "", true);
                }
            }
        }
        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// Each registration here has a matching RemoveEvent in OnDisable, so the callbacks run
        /// only while this component is enabled; both lists must change together.
        /// </summary>
        void OnEnable()
        {
            EventMsgMgr.RegisterEvent(MessageDefine.CheckVideoCount, CheckVideoCountCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.GiveWeathRedPacket, GiveWeathRedPacketCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.LookVideoGetTiLi, LookVideoGetTiLiCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.Clearance, ClearanceCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.AddPreEcpm, AddPreEcpmCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.SendTime, SendTimeCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.InsertGuangGaoEcpm, InsertGuangGaoEcpmCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.SetHongBao, SetHongBaoCallBack);
            // The GetValue reply is handled by TiXianPanel's static callback, not by a method of
            // this class.
            EventMsgMgr.RegisterEvent(MessageDefine.GetValue, TiXianPanel.TiXianGetValueCallBack);
        }


        /// <summary>
        /// Reply to clearance, sent for video point 2. On success it stores the returned user and
        /// requests the reward with the saved hongBaoId, aid and qid, which
        /// GiveWeathRedPacketCallBack then handles.
        /// </summary>
        private void ClearanceCallBack(params System.Object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("ClearanceCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            // Every callback here parses errcode as an integer, treating 0 as success and 60001 as
            // a case passed to MonitorRequest, with the saved server name, message id and
            // parameters joined by "β". Any other code toasts the server's errmsg. A missing or
            // non-numeric errcode makes int.Parse throw.
            if (int.Parse(errcode) == 0)
            {
                GlobalOperate.SetUserInfo(JsonOperation.GetJsonDataByKey(msg, "user"));
                AndroidUnity.au.RequestServer("giveWeathRedPacket", MessageDefine.GiveWeathRedPacket, "id=" + VideoInfo.hongBaoId + "&aid=" + VideoInfo.aid + "&qid=" + VideoInfo.qid, true);

            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }

        /// <summary>
        /// Reply to videoshan, sent for video point 1.
        /// </summary>
        private void LookVideoGetTiLiCallBack(params System.Object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("InsertGuangGaoEcpmCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            //体力变化
            GlobalOperate.SetTiLiByPoint();
            // The stamina update and the VideoInfo reset run before errcode is checked, so they
            // happen on success and on every failure alike.
            VideoInfo.SetClear();
            if (int.Parse(errcode) == 0)
            {
                GlobalOperate.SetUserInfo(JsonOperation.GetJsonDataByKey(msg, "user"));


            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
                return;
            }
            else
            {
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
                return;
            }
            // On success only, the ad state returns to loading, getValue is requested, and the
            // active panel shows "+5".
            ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading = 1;

            AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
            SetShowXiaShowPanel("5", true);
            GlobalOperate.SetMainUIRefresh();
        }

        /// <summary>
        /// Receives the amount sent with the SetHongBao event by GiveWeathRedPacketCallBack. An
        /// empty payload counts as 0.
        /// </summary>
        private void SetHongBaoCallBack(params System.Object[] objs)
        {
            if (objs.Length != 0)
            {
                Debug.Log("字符串的长度：" + objs.Length);
                string msg = objs[0] as string;
                if (string.IsNullOrEmpty(msg))
                {
                    msg = "0";
                }
                // Amounts under 10 do not update any panel; SetShowXiaShowPanel still runs its
                // Android ad steps. For example, "25" shows "+25", while "7" shows nothing new. A
                // non-integer string makes int.Parse throw.
                if (int.Parse(msg) < 10)
                {
                    SetShowXiaShowPanel("-1", false);
                }
                else
                {
                    SetShowXiaShowPanel(msg, true);
                }

            }
        }

        /// <summary>
        /// Reply to insertGuangGaoEcpm; the video point chosen at click time picks the next step.
        /// </summary>
        private void InsertGuangGaoEcpmCallBack(params System.Object[] objs)
        {

            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("InsertGuangGaoEcpmCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                // These two statistics requests are fire-and-forget, and any exception from them
                // is swallowed so the reward branching still runs.
                try
                {
                    AndroidUnity.au.RequestServer("makeUserStatistic", "", "", true);
                    AndroidUnity.au.RequestServer("setTudiLookVideo", "", "type=" + VideoInfo.video_point, true);
                }
                catch (Exception)
                {

                }
                // Point 0 saves the reward id and is_low from this reply, updates stamina, and
                // requests the reward directly.
                if (VideoInfo.GetVideoPoint() == 0)
                {
                    //领取红包
                    VideoInfo.hongBaoId = JsonOperation.GetJsonData(msg, "id");
                    VideoInfo.is_low = JsonOperation.GetJsonData(msg, "is_low");
                    Debug.Log("上报信息：" + "id=" + VideoInfo.hongBaoId + "&aid=" + VideoInfo.aid + "&qid=" + VideoInfo.qid);
                    //体力变化
                    GlobalOperate.SetTiLiByPoint();
                    AndroidUnity.au.RequestServer("giveWeathRedPacket", MessageDefine.GiveWeathRedPacket, "id=" + VideoInfo.hongBaoId + "&aid=" + VideoInfo.aid + "&qid=" + VideoInfo.qid, true);
                }
                else if (VideoInfo.GetVideoPoint() == 1)
                {
                    //体力变化
                    GlobalOperate.SetTiLiByPoint();
                    AndroidUnity.au.RequestServer("videoshan", MessageDefine.LookVideoGetTiLi, "", true);
                }
                else if (VideoInfo.GetVideoPoint() == 2)
                {
                    //领取红包
                    VideoInfo.hongBaoId = JsonOperation.GetJsonData(msg, "id");
                    VideoInfo.is_low = JsonOperation.GetJsonData(msg, "is_low");
                    Debug.Log("上报信息：" + "id=" + VideoInfo.hongBaoId + "&aid=" + VideoInfo.aid + "&qid=" + VideoInfo.qid);
                    //体力变化
                    GlobalOperate.SetTiLiByPoint();
                    // Point 2 does the same bookkeeping but sends clearance first;
                    // ClearanceCallBack then makes the reward request.
                    AndroidUnity.au.RequestServer("clearance", MessageDefine.Clearance, "rem=1", true);
                }
                else if (VideoInfo.GetVideoPoint() == 3)
                {
                    // Point 3 only raises TiXianPrerious for other listeners; no request is sent
                    // from here.
                    EventMsgMgr.SendEvent(MessageDefine.TiXianPrerious);
                }
                else
                {
                    Debug.Log("未获取到视频埋点信息");
                }


            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }

        }

        /// <summary>
        /// Reply to sendTime; on success it reports the finished video to insertGuangGaoEcpm.
        /// </summary>
        private void SendTimeCallBack(params System.Object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("SendTimeCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                // The parameters are joined with "&" as name=value pairs, and the values are not
                // URL-encoded. reward_status is always 1, and request_count comes from the ad
                // script's static counter.
                StringBuilder sb = new StringBuilder();
                sb.Append("video_point=" + VideoInfo.video_point + "&");
                sb.Append("ecpm=" + VideoInfo.ecpm + "&");
                sb.Append("click=" + VideoInfo.isOnClick + "&");
                sb.Append("pkg=" + VideoInfo.pkg + "&");
                sb.Append("is_jump=" + VideoInfo.is_jump + "&");
                sb.Append("reqBiddingType=" + VideoInfo.reqBiddingType + "&");
                sb.Append("requestId=" + VideoInfo.requestId + "&");
                sb.Append("platformName=" + VideoInfo.platformName + "&");
                sb.Append("video_time=" + VideoInfo.video_time + "&");
                sb.Append("show_etime=" + VideoInfo.show_etime + "&");
                sb.Append("id=" + VideoInfo.id + "&");
                sb.Append("key=" + VideoInfo.key + "&");
                sb.Append("aid=" + VideoInfo.aid + "&");
                sb.Append("qid=" + VideoInfo.qid + "&");
                sb.Append("reward_status=" + "1" + "&");
                sb.Append("request_count=" + ByteDance.Union.AdFunctionScript.request_server_count);

                Debug.Log("上报信息：" + sb.ToString());
                // An empty video_point is only logged; the report below is still sent.
                if (string.IsNullOrEmpty(VideoInfo.video_point))
                {
                    Debug.Log("没有设置视频埋点信息");
                }
                AndroidUnity.au.RequestServer("insertGuangGaoEcpm", MessageDefine.InsertGuangGaoEcpm, sb.ToString(), true);

            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
                return;
            }
            else
            {
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }

        /// <summary>
        /// Reply to addPreEcpm, the first step of the reporting chain handled here. The server's id
        /// is stored in VideoInfo.id and used for sendTime and later for insertGuangGaoEcpm.
        /// </summary>
        private void AddPreEcpmCallBack(params System.Object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("AddPreEcpmCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                VideoInfo.id = JsonOperation.GetJsonData(msg, "id");
                Debug.Log("上报信息：" + "id=" + VideoInfo.id + "&show_stime=" + VideoInfo.show_stime);
                AndroidUnity.au.RequestServer("sendTime", MessageDefine.SendTime, "id=" + VideoInfo.id + "&show_stime=" + VideoInfo.show_stime, true);

            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }


        /// <summary>
        /// 请求获取视频广告数量
        /// </summary>
        public void RequestGetCheckVideoCount()
        {
            // Sends the device values from AndroidUnity (black box, ADB flag and signature MD5) as
            // query parameters. The reply goes to CheckVideoCountCallBack.
            string str = "black_box=" + AndroidUnity.au.GetBlackBox() + "&isEnableAdb=" + AndroidUnity.au.GetIsADB() + "&md5=" + AndroidUnity.au.GetSignMd5Str();
            Debug.Log("触发了获取次数：" + str);
            AndroidUnity.au.RequestServer("checkVideoCount", MessageDefine.CheckVideoCount, str, true);
        }

        public void RequestGiveWeathRedPacket()
        {


        }



        /// <summary>
        /// Removes exactly what OnEnable registered, so a disabled panel no longer reacts to server
        /// replies.
        /// </summary>
        void OnDisable()
        {
            EventMsgMgr.RemoveEvent(MessageDefine.CheckVideoCount, CheckVideoCountCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.GiveWeathRedPacket, GiveWeathRedPacketCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.LookVideoGetTiLi, LookVideoGetTiLiCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.Clearance, ClearanceCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.AddPreEcpm, AddPreEcpmCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.SendTime, SendTimeCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.InsertGuangGaoEcpm, InsertGuangGaoEcpmCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.SetHongBao, SetHongBaoCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.GetValue, TiXianPanel.TiXianGetValueCallBack);
        }

        void OnDestroy()
        {

        }
        //获取红包端口
        private void GiveWeathRedPacketCallBack(params System.Object[] objs)
        {
            // Reply to giveWeathRedPacket, the last step of the reward chain.
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("GiveWeathRedPacketCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                // On success VideoInfo is cleared, the ad state returns to loading and getValue is
                // requested, so the next video starts from a fresh state.
                VideoInfo.SetClear();
                Debug.Log("获取视频红包成功!");
                ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading = 1;

                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
                string hongBao = JsonOperation.GetJsonData(msg, "hongbao");
                if (string.IsNullOrEmpty(hongBao))
                {
                    hongBao = "0";
                }
                Debug.Log("获取视频红包成功!" + hongBao);
                JsonData user = JsonOperation.GetJsonDataByKey(msg, "user");

                // The event is sent before the user info and main UI are refreshed, so
                // SetHongBaoCallBack updates the panel first. An empty hongbao is sent as "0", and
                // SetHongBaoCallBack then shows nothing new.
                EventMsgMgr.SendEvent(MessageDefine.SetHongBao, hongBao);
                GlobalOperate.SetUserInfo(user);
                GlobalOperate.SetMainUIRefresh();
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                // A generic failure resets the same state as a success, but code 60001 does not.
                VideoInfo.SetClear();
                ByteDance.Union.Singeton<ByteDance.Union.AdFunctionScript>.Instance.isLoading = 1;

                AndroidUnity.au.RequestServer("getValue", MessageDefine.GetValue, "", true);
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }

        //获取视频次数端口
        private void CheckVideoCountCallBack(params System.Object[] objs)
        {
            // Reply to checkVideoCount, which gates every reward video.
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("CheckVideoCountCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                // Success resets the stored guanggao_jiange_cd_t to "0" and moves on to showing
                // the video.
                GlobalOperate.SetUserData("guanggao_jiange_cd_t", "0");
                ShowRewardNormalV();
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg, GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                // On refusal the server's time value is stored under guanggao_jiange_cd_t, and the
                // toast shows its errmsg.
                string time = JsonOperation.GetJsonData(msg, "time");
                GlobalOperate.SetUserData("guanggao_jiange_cd_t", time);
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }
    }
}

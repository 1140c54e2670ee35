/*
 * Runs the task list panel. Awake finds the balance label, three buttons and ten hidden list rows,
 * then binds the clicks. Each enable registers the mission-list handler, requests the list from
 * the server, hides the banner, may schedule a full-screen ad and shows the player ID. Each
 * disable unregisters the handler and shows the banner again. GetMissionListCallBack parses the
 * reply, sets the balance and fills one row per mission.
 */
using ByteDance.Union;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    public class XianShiPanel : MonoBehaviour
    {
        public UILabel money;
        public UIButton closeBtn;
        public UIButton tiXianBtn;
        public UIButton refreshBtn;
        /// <summary>
        /// Rows _item1 to _item10 in order, so at most ten missions can be shown.
        /// </summary>
        public List<GameObject> goList;

        private void Awake()
        {
            this.money = base.transform.Find("XianShiTask/Panel1/Label").gameObject.GetComponent<UILabel>();
            this.closeBtn = base.transform.Find("XianShiTask/Panel1/CloseBtn").gameObject.GetComponent<UIButton>();
            this.tiXianBtn = base.transform.Find("XianShiTask/Panel1/TiXianBtn").gameObject.GetComponent<UIButton>();
            this.refreshBtn = base.transform.Find("XianShiTask/Panel1/RefreshBtn").gameObject.GetComponent<UIButton>();
            this.goList = new List<GameObject>();
            for (int i = 1; i < 11; i++)
            {
                GameObject item = base.transform.Find("XianShiTask/Group/Scroll View/Grid/_item" + i.ToString()).gameObject;
                item.SetActive(false);
                this.goList.Add(item);
            }
            UIEventListener.Get(this.closeBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.CloseBtnOnClick);
            UIEventListener.Get(this.tiXianBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.TiXianBtnOnClick);
            UIEventListener.Get(this.refreshBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.RefreshBtnOnClick);
        }

        private void CloseBtnOnClick(GameObject go)
        {
            // Deactivating the panel also runs OnDisable, which removes the mission-list handler.
            if (base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                GlobalOperate.ShowHideADView(false,true);
                    BannerAdMng.ShowBanner();
            }
        }
        private void TiXianBtnOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            base.gameObject.SetActive(false);
            // The withdraw panel is a sibling found under this panel's parent.
            GameObject tiXianPanel = base.transform.parent.Find("TiXianPanel").gameObject;
            if (!tiXianPanel.activeSelf)
            {
                tiXianPanel.SetActive(true);
            }
        }

        private void RefreshBtnOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            // The reply comes back through the GetMissionList event and is handled by
            // GetMissionListCallBack while the panel is enabled.
            AndroidUnity.au.RequestServer("getMissionList", MessageDefine.GetMissionList, "",true);
        }
        private void Start()
        {
        }

        private void Update()
        {
        }
        /// <summary>
        /// Integer Random.Range(1, 100) yields 1 to 99, and the ad is scheduled only when the roll
        /// exceeds videoInsertRate. For example, a rate of 30 shows it on rolls 31 to 99, 69 of 99
        /// outcomes; a rate of 0 or an empty value always shows it, and 99 or more never does.
        /// </summary>
        public void SetShowAdByRate()
        {
            string rateStr = GlobalOperate.GetUserData("videoInsertRate");
            if (string.IsNullOrEmpty(rateStr))
            {
                rateStr = "0";
            }
            int rate = int.Parse(rateStr);
            int random = UnityEngine.Random.Range(1, 100);
            Debug.Log("SetShowAdByRate：设定概率为" + rateStr + "实际获取的概率为：" + random);
            if (random > rate)
            {
                StartCoroutine(ShowAd());
            }
        }

        /// <summary>
        /// Waits videoInsertTime seconds, or 1 when it is empty, then calls ShowChaQuanPing(0).
        /// float.Parse throws on a non-numeric value. Deactivating the panel during the wait stops
        /// the coroutine, because Unity halts coroutines on inactive objects.
        /// </summary>
        IEnumerator ShowAd()
        {
            string rateTime = GlobalOperate.GetUserData("videoInsertTime");
            if (string.IsNullOrEmpty(rateTime))
            {
                rateTime = "1";
            }
            Debug.Log("SetShowAdByRate：rate" + rateTime);
            float time = float.Parse(rateTime);
            yield return new WaitForSeconds(time);
            Debug.Log("SetShowAdByRate：rate--->" + rateTime);
            GlobalOperate.ShowChaQuanPing(0);
            Debug.Log("SetShowAdByRate：rate--->" + rateTime);
        }
        private void OnEnable()
        {
            // The handler is registered before the request is sent, so the reply has a receiver.
            EventMsgMgr.RegisterEvent(MessageDefine.GetMissionList, new EventMsgMgr.EventFunc(this.GetMissionListCallBack));
            AndroidUnity.au.RequestServer("getMissionList", MessageDefine.GetMissionList, "",true);
            BannerAdMng.CloseBanner();
            GlobalOperate.ShowHideADView(true, true);
            Debug.Log(" BannerAdMng.CloseBanner()   011");
            this.SetShowAdByRate();
            GlobalOperate.SetUIID(base.transform.Find("XianShiTask/PlayerID").GetComponent<UILabel>());
        }

        private void GetMissionListCallBack(object[] objs)
        {
            string sData = objs[0] as string;
            Debug.Log(sData);
            // Each mission becomes a dictionary of only the listed keys; the single msg string is
            // passed to every row.
            List<Dictionary<string, string>> missions = JsonOperation.GetJsonDataForArray(sData, "mission", new string[] { "id", "icon", "name", "desc", "amount", "type", "link", "channel_id", "createtime" });
            string balance = JsonOperation.GetJsonData(sData, "balance");
            string missionMsg = JsonOperation.GetJsonData(sData, "msg");
            Debug.Log("获取到试玩任务数据1");
            Debug.Log(balance);
            Debug.Log(missions.Count.ToString() + "个");
            Debug.Log("获取到试玩任务数据2");
            this.money.text = balance;
            // Rows past the mission count are hidden, which clears leftovers from a longer earlier
            // list; missions past the tenth get no row.
            for (int i = 0; i < this.goList.Count; i++)
            {
                if (i < missions.Count)
                {
                    this.goList[i].GetComponent<ZhuanQianTask>().SetDicInfo(missions[i], missionMsg);
                    this.goList[i].SetActive(true);
                }
                else
                {
                    this.goList[i].SetActive(false);
                }
            }
        }

        private void OnDisable()
        {
            EventMsgMgr.RemoveEvent(MessageDefine.GetMissionList, new EventMsgMgr.EventFunc(this.GetMissionListCallBack));
            BannerAdMng.ShowBanner();
             GlobalOperate.ShowHideADView(false, true);
        }

        private void OnDestroy()
        {
        }
    }
}

/*
 * Runs a withdrawal panel with two grids of amount toggles: one for the coin balance and one for a
 * trial balance. OnEnable registers EventMsgMgr handlers and requests getMissionList and cashlist,
 * and CashListCallBack then fills both grids. The first withdraw button either sends docash at
 * once or goes through a reward video: checkVideoCount or getValue, the ad, TiXianPrerious,
 * isDoCash, then docash. The second button sends missionCash directly. Each result handler sets
 * msg, txState and type, then opens TiXianApplyPanel.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;
using LitJson;
using UnityEngine;

namespace ET
{
    public class TiXianPanel : MonoBehaviour
    {
        /// <summary>
        /// Coin balance label, written by SetCash as "约…元".
        /// </summary>
        public UILabel myMoney1;

        public UIButton tiXianRecordBtn;

        public UIButton closeBtn;

        public UIButton tiXianBtn1;

        /// <summary>
        /// Trial balance label, written by SetCashShiWan and GetMissionListCallBack.
        /// </summary>
        public UILabel myMoney2;

        public UIButton ZhuanQianBtn;
        public UIButton tiXianBtn2;

        /// <summary>
        /// Twelve row objects of Group1, filled in Awake; CashListCallBack hides the rows past the
        /// number of server options.
        /// </summary>
        public List<GameObject> _gos1;
        /// <summary>
        /// Toggle inside each Group1 row, at the same index as in _gos1; its ScriptValue supplies
        /// the amount string and the "id" entry that RequestTiXian sends.
        /// </summary>
        public List<UIToggle> _items1;
        public Grid grid1;

        /// <summary>
        /// Twelve row objects of Group2, filled in Awake; only the first six stay visible after
        /// CashListCallBack.
        /// </summary>
        public List<GameObject> _gos2;
        /// <summary>
        /// Toggles of Group2, index-aligned with _gos2; TiXianBtnOnClick2 reads the amount from the
        /// first one that is on.
        /// </summary>
        public List<UIToggle> _items2;
        public Grid grid2;

        public GameObject _item2;

        public float _select1 = 0;

        public float _select2 = 0;

        public GameObject recordPanel;

        /// <summary>
        /// Starts at -1 and is set with float.Parse from "tixian_num" by CashListCallBack and
        /// DocashCallBack.
        /// </summary>
        public float tixian_num = -1;

        /// <summary>
        /// Rows of the "tx_type" array from cashlist; only the first row's "id" is sent, and "0" is
        /// sent while this is null or empty.
        /// </summary>
        public List<Dictionary<string, string>> dcType;
        /// <summary>
        /// Amount shown by the result panel; set from tixian_num when docash succeeds and cleared
        /// on failure.
        /// </summary>
        public string txMoney = "";
        /// <summary>
        /// Text for the result panel, either a success message or the server's errmsg.
        /// </summary>
        public string msg = "";
        /// <summary>
        /// Result source: DocashCallBack and IsDoCashCallBack set 1, MissionCashCallBack sets 2.
        /// </summary>
        public int type = 1;
        public int txState; // 1表示成功。2表示失败。默认-1

        /// <summary>
        /// This class only reads it, in TiXianBtnOnClick1, together with the stored
        /// excuse_video_tixian_num.
        /// </summary>
        public static int tiXianCount = 0;


        public static int shiWanCount = 0; //试玩也得广告数

        /// <summary>
        /// Every widget is looked up by a fixed hierarchy path. Renaming a node in the prefab makes
        /// Find return null, and the chained .gameObject then throws.
        /// </summary>
        void Awake()
        {
            this.myMoney1 = this.transform.Find("Panel/Panel1/Money1").gameObject.GetComponent<UILabel>();
            this.tiXianRecordBtn = this.transform.Find("Panel/Panel1/TiXianRecordBtn").gameObject.GetComponent<UIButton>();
            this.closeBtn = this.transform.Find("Panel/Panel1/CloseBtn").gameObject.GetComponent<UIButton>();
            this.tiXianBtn1 = this.transform.Find("Panel/Panel1/TiXianBtn1").gameObject.GetComponent<UIButton>();
            this.myMoney2 = this.transform.Find("Panel/Panel1/Money2").gameObject.GetComponent<UILabel>();
            this.ZhuanQianBtn = this.transform.Find("Panel/Panel1/ZhuanQianBtn").gameObject.GetComponent<UIButton>();
            this.tiXianBtn2 = this.transform.Find("Panel/Panel1/TiXianBtn2").gameObject.GetComponent<UIButton>();
            this.recordPanel = this.transform.Find("Panel/TiXianRecordPanel").gameObject;
            _gos1 = new List<GameObject>();
            _items1 = new List<UIToggle>();
            _gos2 = new List<GameObject>();
            _items2 = new List<UIToggle>();
            // i runs from 1 to 12 to match the node names _item1 … _item12, so each list holds
            // twelve entries at indices 0–11.
            for (int i = 1; i < 13; i++)
            {
                GameObject _go1 = this.transform.Find("Panel/Group1/Scroll View/Grid/_item" + i).gameObject;
                UIToggle _item1 = this.transform.Find("Panel/Group1/Scroll View/Grid/_item" + i + "/Toggle").gameObject.GetComponent<UIToggle>();
                Debug.Log(_item1);
                _gos1.Add(_go1);
                _items1.Add(_item1);
            }

            // All toggles start off, so the first toggle that CashListCallBack turns on is the
            // only initial choice.
            for (int i = 0; i < _items1.Count; i++)
            {
                Debug.Log(_items1[i]);
                _items1[i].value = false;
            }


            for (int i = 1; i < 13; i++)
            {
                GameObject _go2 = this.transform.Find("Panel/Group2/Scroll View/Grid/_item" + i).gameObject;
                UIToggle _item2 = this.transform.Find("Panel/Group2/Scroll View/Grid/_item" + i + "/Toggle").gameObject.GetComponent<UIToggle>();
                Debug.Log(_item2);
                _gos2.Add(_go2);
                _items2.Add(_item2);
            }

            for (int i = 0; i < _items2.Count; i++)
            {
                Debug.Log(_items2[i]);
                _items2[i].value = false;
            }

            this.grid1 = this.transform.Find("Panel/Group1/Scroll View/Grid").gameObject.GetComponent<Grid>();
            this.grid2 = this.transform.Find("Panel/Group2/Scroll View/Grid").gameObject.GetComponent<Grid>();
            _select1 = 0;
            _select2 = 0;

            txMoney = "";
            // -1 means no withdrawal result yet.
            txState = -1;
            msg = "";


            // Assigning onClick replaces any handler already set on these buttons rather than
            // adding one.
            UIEventListener.Get(this.closeBtn.gameObject).onClick = CloseBtnOnClick;
            UIEventListener.Get(this.tiXianBtn1.gameObject).onClick = TiXianBtnOnClick1;
            UIEventListener.Get(this.ZhuanQianBtn.gameObject).onClick = ZhuanQianBtnOnClick;
            UIEventListener.Get(this.tiXianBtn2.gameObject).onClick = TiXianBtnOnClick2;
            UIEventListener.Get(this.tiXianRecordBtn.gameObject).onClick = TiXianRecordBtnOnClick;
        }


        /// <summary>
        /// Each handler except Close first asks GlobalOperate.SetIsCanBtn and drops the click when
        /// it returns false.
        /// </summary>
        private void TiXianRecordBtnOnClick(GameObject go)
        {
            if (GlobalOperate.SetIsCanBtn() == false)
            {
                return;
            }

            Debug.Log("提现记录界面");
            if (!recordPanel.activeSelf)
            {
                recordPanel.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Two cooldown gates come first: the VideoInfo withdrawal cooldown, then the ad cooldown
        /// in CheckCD. The click then either withdraws at once or starts the video path.
        /// </summary>
        private void TiXianBtnOnClick1(GameObject go)
        {
            if (GlobalOperate.SetIsCanBtn() == false)
            {
                return;
            }

            if (!VideoInfo.GetTiXianCD())
            {

                int waitTime = VideoInfo.GetTiXianWaitTime();
                // A negative wait time shows no toast, but the click is still dropped.
                if (waitTime > 0)
                {
                    ByteDance.Union.ToastManager.Instance.ShowToast("提现冷却中，请" + waitTime + "秒后重试！");
                }
                else if (waitTime == 0)
                {
                    ByteDance.Union.ToastManager.Instance.ShowToast("提现冷却中，请1秒后重试！");
                }

                return;
            }

            if (!CheckCD()) return;


            string tx_num = GlobalOperate.GetUserData("excuse_video_tixian_num");
            string cashFirst = GlobalOperate.GetUserData("cashfirst");
            // Missing values count as "0" so that the int.Parse calls below get a number; a
            // non-numeric stored value would still throw.
            if (string.IsNullOrEmpty(cashFirst))
            {
                cashFirst = "0";
            }

            if (string.IsNullOrEmpty(tx_num))
            {
                tx_num = "0";
            }

            // Examples: tx_num "0", tiXianCount 0, cashfirst "1" go straight to docash; tx_num "2"
            // with cashfirst "1" takes the video path; cashfirst "0" goes straight to docash
            // whatever the counts are.
            if ((int.Parse(tx_num) <= 0 && tiXianCount <= 0) || int.Parse(cashFirst) <= 0)
            {
                RequestTiXian();
            }
            else
            {
                bool _isSelect1 = false;
                for (int i = 0; i < _items1.Count; i++)
                {
                    if (_items1[i].value)
                    {
                        _isSelect1 = true;
                        break;
                    }
                }

                if (!_isSelect1)
                {
                    ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                    return;
                }

                // In the Windows editor, ShowRewardNormalV sends TiXianPrerious only when the
                // video point is 3.
                VideoInfo.SetVideoPoint(3);
                // With a key already held, the server is asked with the device check fields.
                // Otherwise getValue fetches the key first, and its callback starts loading the
                // video.
                if (!string.IsNullOrEmpty(VideoInfo.key))
                {
                    AndroidUnity.au.RequestServer("checkVideoCount", MessageDefine.TiXianCheckVideoCount, "black_box=" + AndroidUnity.au.GetBlackBox() + "&isEnableAdb=" + AndroidUnity.au.GetIsADB() + "&md5=" + AndroidUnity.au.GetSignMd5Str(), true);
                }
                else
                {
                    AndroidUnity.au.RequestServer("getValue", MessageDefine.TiXianGetValue, "", true);
                }
            }
        }

        /// <summary>
        /// Trial withdrawal: same cooldown gates, then missionCash with the first selected Group2
        /// amount, with no video involved; the result arrives in MissionCashCallBack.
        /// </summary>
        private void TiXianBtnOnClick2(GameObject go)
        {

            if (GlobalOperate.SetIsCanBtn() == false)
            {
                return;
            }

            if (!VideoInfo.GetTiXianCD())
            {
                int waitTime = VideoInfo.GetTiXianWaitTime();
                if (waitTime > 0)
                {
                    ByteDance.Union.ToastManager.Instance.ShowToast("提现冷却中，请" + waitTime + "秒后重试！");
                }
                else if (waitTime == 0)
                {
                    ByteDance.Union.ToastManager.Instance.ShowToast("提现冷却中，请1秒后重试！");
                }
                return;
            }
            if (!CheckCD()) return;

            string money = "0";
            string mayMasterMoney = "";
            // The loop stops at the first toggle that is on, whether or not its amount is empty;
            // with none on, money stays "0".
            for (int i = 0; i < _items2.Count; i++)
            {
                if (_items2[i].value)
                {
                    money = _items2[i].GetComponent<ScriptValue>().value_string;
                    if (!string.IsNullOrEmpty(money))
                    {
                        break;
                    }
                    else
                    {
                        ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                    }

                    break;
                }
            }

            // mayMasterMoney is never assigned, so this returns whenever money is still "0" (no
            // selection, or a selected amount of "0").
            if (money == "0" && string.IsNullOrEmpty(mayMasterMoney))
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                return;
            }


            bool _isSelect2 = false;
            for (int i = 0; i < _items2.Count; i++)
            {
                if (_items2[i].value)
                {
                    _isSelect2 = true;
                    break;
                }
            }

            if (!_isSelect2)
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                return;
            }

            // Same tx_type rule as RequestTiXian: the first dcType id, or "0" before cashlist has
            // answered.
            string txType = "0";
            if (dcType != null && dcType.Count > 0)
            {
                txType = dcType[0]["id"];
            }

            Debug.Log("开始doCash请求money=" + money + "&tx_type=" + txType);

            AndroidUnity.au.RequestServer("missionCash", MessageDefine.MissionCash,
                "money=" + money + "&tx_type=" + txType, true);
        }

        //赚钱按钮响应
        private void ZhuanQianBtnOnClick(GameObject go)
        {

            // Opens the sibling XianShiPanel under the same parent; if that sibling is missing,
            // Find returns null and this throws.
            if (GlobalOperate.SetIsCanBtn() == false)
            {
                return;
            }

            if (!this.transform.parent.transform.Find("XianShiPanel").gameObject.activeSelf)
            {
                this.transform.parent.transform.Find("XianShiPanel").gameObject.SetActive(true);
            }
        }

        private void CloseBtnOnClick(GameObject go)
        {
            // Deactivating runs OnDisable, which removes every server callback, so responses that
            // arrive after closing are not handled here.
            this.gameObject.SetActive(false);
        }


        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }


        /// <summary>
        /// Handlers are registered before the two requests so their responses find a listener. Each
        /// opening refetches the options and resets the default selection.
        /// </summary>
        private void OnEnable()
        {
            EventMsgMgr.RegisterEvent(MessageDefine.TiXianGetValue, TiXianGetValueCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.TiXianPrerious, TiXianPreriousCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.TiXianCheckVideoCount, TiXianCheckVideoCountCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.MissionCash, MissionCashCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.Docash, DocashCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.IsDoCash, IsDoCashCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.Cashlist, CashListCallBack);
            EventMsgMgr.RegisterEvent(MessageDefine.GetMissionList, GetMissionListCallBack);

            AndroidUnity.au.RequestServer("getMissionList", MessageDefine.GetMissionList, "", true);
            AndroidUnity.au.RequestServer("cashlist", MessageDefine.Cashlist, "", true);
            SetCash();

            // PlayerID is looked up by path on every enable and handed to GlobalOperate.SetUIID.
            GlobalOperate.SetUIID(this.transform.Find("Panel/PlayerID").GetComponent<UILabel>());

            GlobalOperate.ShowHideADView(false, true);

        }

        private void TiXianCheckVideoCountCallBack(object[] objs)
        {
            // This local msg hides the field of the same name; this handler never writes the
            // field.
            string msg = objs[0] as string;

            Debug.Log(msg);
            Debug.Log("TiXianCheckVideoCountCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            // int.Parse throws when errcode is missing or not numeric.
            if (int.Parse(errcode) == 0)
            {
                // Success resets the stored guanggao_jiange_cd_t to "0"; other errors store the
                // server's "time" value in it.
                GlobalOperate.SetUserData("guanggao_jiange_cd_t", "0");
                ShowRewardNormalV();


            }
            else if (int.Parse(errcode) == 60001)
            {
                // 60001 sends the raw response and the last request's GlobalOperate.serverName,
                // msgDefine and parmStr, joined with 'β', to MonitorRequest, and nothing else
                // happens.
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                string time = JsonOperation.GetJsonData(msg, "time");
                GlobalOperate.SetUserData("guanggao_jiange_cd_t", time);
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);

            }
        }

        /// <summary>
        /// On Android the ad is shown only when isReady, rewardVideoAdLoadSuccess and isLoading ==
        /// 2 all hold. Otherwise isLoading 0 starts a load through getValue and marks 1, while 1
        /// only shows the wait prompt. isLoading 2 without a ready ad does nothing. Other platforms
        /// do nothing.
        /// </summary>
        public void ShowRewardNormalV(Dictionary<string, string> dict = null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (ByteDance.Union.ABURewardVideoAd.isReady() && AdFunctionScript.rewardVideoAdLoadSuccess &&
                    Singeton<AdFunctionScript>.Instance.isLoading == 2)
                {
                    Singeton<AdFunctionScript>.Instance.FunctionDispatch("reward_show");
                }
                else
                {
                    if (VideoInfo.videoPoint >= 0)
                    {
                        if (Singeton<AdFunctionScript>.Instance.isLoading == 0)
                        {
                            Singeton<AdFunctionScript>.Instance.isLoading = 1;
                            AndroidUnity.au.RequestServer("getValue", MessageDefine.TiXianGetValue, "", true);
                            TanCuanPanel.tanCuanScript.SetAdWaitEvent();
                        }
                        else if (Singeton<AdFunctionScript>.Instance.isLoading == 1)
                        {
                            Debug.Log("稍等，广告还没有加载完成");
                            TanCuanPanel.tanCuanScript.SetAdWaitEvent();
                        }
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // Outside Android the ad is skipped: the event that normally follows the video is
                // sent directly.
                if (VideoInfo.videoPoint == 3)
                {
                    EventMsgMgr.SendEvent(MessageDefine.TiXianPrerious);
                }
                else
                {
                    Debug.Log("埋点信息有误！");
                }
            }
        }


        /// <summary>
        /// Runs after the video. The withdrawal time is recorded before the selection is checked,
        /// so the VideoInfo cooldown starts even if nothing is sent.
        /// </summary>
        private void TiXianPreriousCallBack(object[] objs)
        {
            VideoInfo.SetTiXianTime();

            for (int i = 0; i < _items1.Count; i++)
            {
                if (_items1[i].value)
                {
                    string s = _items1[i].GetComponent<ScriptValue>().value_string;
                    // float.Parse throws on a non-numeric amount. An amount of "0.3" sends
                    // "money=0.3", and an empty or non-positive amount shows a toast instead.
                    if (!string.IsNullOrEmpty(s) && float.Parse(s) > 0)
                    {
                        Debug.Log("isDoCash验证通过" + s);
                        AndroidUnity.au.RequestServer("isDoCash", MessageDefine.IsDoCash, "money=" + s, true);
                    }
                    else
                    {
                        ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                        return;
                    }

                    break;
                }
            }
        }


        /// <summary>
        /// Static, so it touches no panel fields. A successful key goes into VideoInfo.key, which
        /// makes later TiXianBtnOnClick1 clicks use checkVideoCount when the key is non-empty.
        /// </summary>
        public static void TiXianGetValueCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            Debug.Log("GetValueCallBack:" + msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            Debug.Log(errcode);
            if (int.Parse(errcode) == 0)
            {
                Debug.Log("拿到了广告的key");
                string key = JsonOperation.GetJsonData(msg, "key");
                Debug.Log("key的值：" + key);
                VideoInfo.key = key;

                Debug.Log("初始化激励视频1");
                // 初始化激励视频
                if (Application.platform == RuntimePlatform.Android)
                {
                    // Starts loading the reward video; ShowRewardNormalV shows it once isLoading
                    // reaches 2.
                    Singeton<AdFunctionScript>.Instance.FunctionDispatch("reward_express_v");
                }
                Debug.Log("初始化激励视频2");
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                // Failure puts isLoading back to 0 so that a later ShowRewardNormalV call can
                // request getValue again.
                Singeton<AdFunctionScript>.Instance.isLoading = 0;
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }


        /// <summary>
        /// Result of a trial-reward payout. Success sets txState 1 and failure 2, both with type 2,
        /// before the result panel opens.
        /// </summary>
        private void MissionCashCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            if (int.Parse(errcode) == 0)
            {
                // The response's balance goes to the trial label; an empty value is shown as
                // "约0元".
                string balance = JsonOperation.GetJsonData(msg, "balance");
                SetCashShiWan(balance);
                this.msg = "恭喜提现成功！";
                txState = 1;
                type = 2;
                this.transform.Find("Panel/TiXianApplyPanel").gameObject.SetActive(true);
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                String errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                this.msg = errmsg;

                txState = 2;
                type = 2;
                this.transform.Find("Panel/TiXianApplyPanel").gameObject.SetActive(true);
            }
        }

        
        private void DocashCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            if (int.Parse(errcode) == 0)
            {
                // float.Parse throws on a missing or non-numeric tixian_num before any state below
                // is set. For "0.3", txMoney becomes "0.3".
                tixian_num = float.Parse(JsonOperation.GetJsonData(msg, "tixian_num"));
                // Both success and failure clear VideoInfo and refresh user data from the
                // response's "user" object, the main UI and the coin label.
                VideoInfo.SetClear();
                GlobalOperate.SetUserInfo(JsonOperation.GetJsonDataByKey(msg,"user"));
                GlobalOperate.SetMainUIRefresh();
                SetCash();
                Debug.Log("DocashCallBack回调成功");
                this.msg = "恭喜提现成功！";
                txMoney = tixian_num.ToString();
                txState = 1;
                type = 1;
                this.transform.Find("Panel/TiXianApplyPanel").gameObject.SetActive(true);


            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                VideoInfo.SetClear();
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                this.msg = errmsg;
                UnityEngine.Debug.Log(errmsg);
                txState = 2;
                txMoney = "";
                type = 1;
                this.transform.Find("Panel/TiXianApplyPanel").gameObject.SetActive(true);
                GlobalOperate.SetUserInfo(JsonOperation.GetJsonDataByKey(msg,"user"));
                GlobalOperate.SetMainUIRefresh();
                SetCash();
            }
        }


        /// <summary>
        /// Server approval step of the video path. Success calls RequestTiXian, which reads the
        /// selection again at this point, so a toggle changed during the video changes the amount.
        /// </summary>
        private void IsDoCashCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            if (int.Parse(errcode) == 0)
            {
                RequestTiXian();
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                // Failure updates the same state as a failed docash, so the result panel shows
                // errmsg with type 1.
                VideoInfo.SetClear();
                string errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                this.msg = errmsg;
                UnityEngine.Debug.Log(errmsg);
                txState = 2;
                txMoney = "";
                type = 1;
                this.transform.Find("Panel/TiXianApplyPanel").gameObject.SetActive(true);

                GlobalOperate.SetUserInfo(JsonOperation.GetJsonDataByKey(msg,"user"));
                GlobalOperate.SetMainUIRefresh();
                SetCash();
            }
        }

        //发起提现
        public void RequestTiXian()
        {
            // Reached from TiXianBtnOnClick1 directly and from IsDoCashCallBack. It reads the
            // amount and "id" of the first selected Group1 toggle; a dictionary without "id"
            // throws KeyNotFoundException.
            string money = "0";
            string masterId = "";
            for (int i = 0; i < _items1.Count; i++)
            {
                if (_items1[i].value)
                {
                    money = _items1[i].GetComponent<ScriptValue>().value_string;
                    masterId = _items1[i].GetComponent<ScriptValue>().dic["id"];
                    if (!string.IsNullOrEmpty(money))
                    {
                        break;
                    }
                    else
                    {
                        ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                    }

                    break;
                }
            }

            // Only stops when neither an amount nor an id was found, that is, when no toggle is
            // on.
            if (money == "0" && string.IsNullOrEmpty(masterId))
            {
                ByteDance.Union.ToastManager.Instance.ShowToast("请选择提现金额！");
                return;
            }

            string txType = "0";
            if (dcType != null && dcType.Count > 0)
            {
                txType = dcType[0]["id"];
            }

            Debug.Log("开始doCash请求money=" + money + "&tx_type=" + txType + "&isFirst=" +
                      GlobalOperate.GetUserData("cashfirst")+"&tx_id="+masterId+"&");

            // The body holds money, tx_type, isFirst, tx_id and the signature md5; the reply goes
            // to DocashCallBack.
            AndroidUnity.au.RequestServer("docash", MessageDefine.Docash,
                "money=" + money + "&tx_type=" + txType + "&isFirst=" 
                + "0"+ "&tx_id="+masterId+"&md5="+AndroidUnity.au.GetSignMd5Str(), true);
        }

        public void SetCash()
        {
            // Reads the balance from GlobalOperate.GetCoinData2, so it reflects whatever user data
            // was stored last.
            this.myMoney1.text = "约" + GlobalOperate.GetCoinData2() + "元";
        }

        public void SetCashShiWan(string s)
        {
            // Null or empty shows "约0元"; "1.5" shows "约1.5元".
            if (string.IsNullOrEmpty(s))
            {
                s = "0";
            }

            this.myMoney2.text = "约" + s + "元";
        }

        private void GetMissionListCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            // The trial balance. "-1" is shown as "0".
            string balance = JsonOperation.GetJsonData(msg, "balance");
            if (balance == "-1")
            {
                this.myMoney2.text = "0";
            }
            else
            {
                // Unlike SetCashShiWan, the raw balance is written without the "约…元" wrapper.
                this.myMoney2.text = balance;
            }
        }

        private void CashListCallBack(object[] objs)
        {
            string msg = objs[0] as string;
            Debug.Log(msg);
            string errcode = JsonOperation.GetJsonData(msg, "errcode");
            // tixian_num is read before errcode is checked but parsed only on success.
            string tixian_num2 = JsonOperation.GetJsonData(msg, "tixian_num");
            Debug.Log(errcode);
            Debug.Log(tixian_num2);
            if (int.Parse(errcode) == 0)
            {
                // Group1 options come from the "data" array, read with the keys id, price, $count
                // and limit.
                List<Dictionary<string, string>> dc = JsonOperation.GetJsonDataForArray(msg, "data",
                    new string[] { "id", "price", "$count", "limit" });
                dcType = JsonOperation.GetJsonDataForArray(msg,"tx_type",
                    new string[] { "id" });
                tixian_num = float.Parse(tixian_num2);

                string[] _keys2 = new string[] { "id", "price", "count", "limit" };
                // Group2 options are fixed: six amounts, each becoming a dictionary with price set
                // to the amount and id, count and limit set to "0". For example, i=0 gives
                // {id:"0", price:"0.3", count:"0", limit:"0"}.
                string[] _strs2 = new string[] { "0.3", "1", "3", "5","10","50"};


                List<Dictionary<string, string>> _dcs2 = new List<Dictionary<string, string>>();
                for (int i = 0; i < _strs2.Length; i++)
                {
                    Dictionary<string, string> _dic = new Dictionary<string, string>();
                    for (int j = 0; j < _keys2.Length; j++)
                    {
                        if (j == 1)
                        {
                            _dic.Add(_keys2[j], _strs2[i]);
                        }
                        else
                        {
                            _dic.Add(_keys2[j], "0");
                        }
                    }

                    _dcs2.Add(_dic);
                }

                Debug.Log(dc.Count);

                for (int i = 0; i < _gos1.Count; i++)
                {
                    // Rows past the number of entries are hidden, and entries past the twelfth row
                    // are ignored.
                    if (i < dc.Count)
                    {
                        // The trailing 1 or 2 passed to Show marks which group the row belongs to.
                        _items1[i].GetComponent<ScriptValue>().Show(dc[i],1);
                        _gos1[i].SetActive(true);
                    }
                    else
                    {
                        _gos1[i].SetActive(false);
                    }
                }

                // Turning on the first toggle of each group gives both withdraw buttons a default
                // amount.
                _items1[0].value = true;

                for (int i = 0; i < _gos2.Count; i++)
                {
                    if (i < _dcs2.Count)
                    {
                        _items2[i].GetComponent<ScriptValue>().Show(_dcs2[i],2);
                        _gos2[i].SetActive(true);
                    }
                    else
                    {
                        _gos2[i].SetActive(false);
                    }
                }

                _items2[0].value = true;
            }
            else if (int.Parse(errcode) == 60001)
            {
                AndroidUnity.au.MonitorRequest(msg,
                    GlobalOperate.serverName + "β" + GlobalOperate.msgDefine + "β" + GlobalOperate.parmStr);
            }
            else
            {
                String errmsg = JsonOperation.GetJsonData(msg, "errmsg");
                ByteDance.Union.ToastManager.Instance.ShowToast(errmsg);
            }
        }

        private void OnDisable()
        {
            // Removes the same eight handlers that OnEnable registered, so TiXianGetValueCallBack
            // runs only while the panel is enabled, even when ShowRewardNormalV is called from
            // elsewhere.
            EventMsgMgr.RemoveEvent(MessageDefine.TiXianGetValue, TiXianGetValueCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.TiXianPrerious, TiXianPreriousCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.TiXianCheckVideoCount, TiXianCheckVideoCountCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.Docash, DocashCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.MissionCash, MissionCashCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.IsDoCash, IsDoCashCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.Cashlist, CashListCallBack);
            EventMsgMgr.RemoveEvent(MessageDefine.GetMissionList, GetMissionListCallBack);
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// 检查CD时间
        /// </summary>
        /// <returns></returns>
        public bool CheckCD()
        {

            // guangGaoCd is multiplied by 1000 to match the units of the timestamps.
            long guangGaoCd = GlobalOperate.instance.GetGuangGaoCD();
            long curTime = long.Parse(GlobalOperate.GetTimeStampLong());

            // Example: show_etime_point 100000, cd 30, now 120500 gives leftTime 120500 − 130000 =
            // −9500.
            long leftTime = curTime - (VideoInfo.show_etime_point + guangGaoCd * 1000);

            if (leftTime > 0)
            {
                return true;
            }
            else
            {
                // −9500 gives −9.5, truncated to −9, then 9, so the toast says 9 seconds. −400
                // truncates to 0 and is raised to 1, and a leftTime of exactly 0 also fails with
                // 1.
                int t = (int)(((leftTime) / 1000.0f));
                t = Mathf.Abs(t);
                if (t == 0)
                {
                    t = 1;
                }

                ByteDance.Union.ToastManager.Instance.ShowToast("广告冷却中，请" + t + "秒后尝试");
                return false;
            }
        }
    }
}

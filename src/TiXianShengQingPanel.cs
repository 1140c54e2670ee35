/*
 * Shows a status panel built from the msg, txMoney, txState and type fields of the ET.TiXianPanel
 * on its grandparent. It shows a success layout when txState is 1 and the other layout otherwise.
 * On Android, enabling it closes the banner and calls ShowHideADView(true, true). When cashfirst
 * is positive, SetShowAdByRate may also start ShowAd, which calls ShowChaQuanPing after a delay.
 * OnDisable reverses the banner changes.
 */
using UnityEngine;
using System.Collections;

public class TiXianShengQingPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
    /// <summary>
    /// videoInsertRate acts as the chance to skip. Random.Range(1, 100) with ints yields 1 to 99,
    /// and the coroutine starts only when the roll exceeds the rate. Example: rate 30 starts it for
    /// rolls 31 to 99. Rate 0 or a missing value always starts it, and rate 99 or more never does.
    /// </summary>
    public void SetShowAdByRate()
    {
        string rateREST = ET.GlobalOperate.GetUserData("videoInsertRate");
        if (string.IsNullOrEmpty(rateREST))
        {
            rateREST = "0";
        }
        // int.Parse throws on a non-integer value. Under OnEnable this is caught by its try block.
        int rate = int.Parse(rateREST);

        int ratedLocal = UnityEngine.Random.Range(1, 100);
        if (ratedLocal > rate)
        {
            Debug.Log("SetShowAdByRate：设定概率为" + rateREST + "实际获取的概率为：" + ratedLocal);
            StartCoroutine(ShowAd());
        }
        else
        {
            Debug.Log("SetShowAdByRate：设定概率为" + rateREST + "实际获取的概率为：" + ratedLocal);
        }
    }

    /// <summary>
    /// videoInsertTime gives the delay in seconds before ShowChaQuanPing(0), defaulting to 1.
    /// Disabling this object stops the coroutine before it fires.
    /// </summary>
    IEnumerator ShowAd()
    {
        string timeJianGeREST = ET.GlobalOperate.GetUserData("videoInsertTime");
        if (string.IsNullOrEmpty(timeJianGeREST))
        {
            timeJianGeREST = "1";
        }
        Debug.Log("SetShowAdByRate：rate" + timeJianGeREST);
        float timeJianGeTime = float.Parse(timeJianGeREST);
        yield return new WaitForSeconds(timeJianGeTime);
        Debug.Log("SetShowAdByRate：rate--->" + timeJianGeREST);
        ET.GlobalOperate.ShowChaQuanPing(0);
        Debug.Log("SetShowAdByRate：rate--->" + timeJianGeREST);
    }
    // Update is called once per frame
    void Update () {
		
	}

    void OnEnable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Any exception here, including int.Parse on a cashfirst value that is not an integer,
            // is only logged. It skips the remaining ad steps, while the panel setup below still
            // runs.
            try
            {
                BannerAdMng.CloseBanner();
                Debug.Log(" BannerAdMng.CloseBanner()   011113ZZ3");
                ET.GlobalOperate.ShowHideADView(true, true);
                Debug.Log(" BannerAdMng.CloseBanner()   011113ZZ2");
                if (int.Parse(ET.GlobalOperate.GetUserData("cashfirst")) > 0)
                {
                    Debug.Log(" BannerAdMng.CloseBanner()   013ZZ1");
                    SetShowAdByRate();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(" BannerAdMng.CloseBanner()   013ZZ1Message" + e.Message);
            }

        }
        else {
            Debug.Log(" BannerAdMng.CloseBanner()   011113YYYY");
        }
        
        


        Debug.Log(" BannerAdMng.CloseBanner()   011113XXXX");
        // The fields are read once per enable, so they must be set on the grandparent's
        // ET.TiXianPanel before this panel is activated.
        ET.GlobalOperate.SetUIID(transform.Find("PlayerID").GetComponent<UILabel>());
        ET.TiXianPanel tiXianPanelM = transform.parent.parent.GetComponent<ET.TiXianPanel>();
        string msg = tiXianPanelM.msg;
        string txMoney = tiXianPanelM.txMoney;
        int txState = tiXianPanelM.txState;
        int type = tiXianPanelM.type;
        // Assigning onClick replaces any earlier handler, so repeated enables do not stack
        // handlers.
        UIEventListener.Get(transform.Find("CloseBtn").gameObject).onClick = CloseOnClick;
        // Both type branches build the same layouts. They differ only in which static counter a
        // success increments (tiXianCount for type 1, shiWanCount otherwise) and in whether
        // QianWangBtn is shown on the non-success layout.
        if (type == 1)
        {
            if (txState == 1)
            {
                // This counts every enable that shows success, so re-enabling the same result
                // counts it again.
                ET.TiXianPanel.tiXianCount++;
                transform.Find("BG_apply").gameObject.SetActive(false);
                transform.Find("BG_cg").gameObject.SetActive(true);
                transform.Find("spriteCG").gameObject.SetActive(true);
                transform.Find("Money1").gameObject.SetActive(false);
                transform.Find("Msg1").GetComponent<UILabel>().text = msg;
                transform.Find("Msg1").gameObject.SetActive(true);
                transform.Find("Msg2").gameObject.SetActive(false);
                UIEventListener.Get(transform.Find("JiXuBtn").gameObject).onClick = JiXuBtnOnClick;
                transform.Find("JiXuBtn").gameObject.SetActive(true);
                transform.Find("QianWangBtn").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("BG_apply").gameObject.SetActive(true);
                transform.Find("BG_cg").gameObject.SetActive(false);
                transform.Find("spriteCG").gameObject.SetActive(false);
                transform.Find("Money1").GetComponent<UILabel>().text = txMoney + "元";
                transform.Find("Money1").gameObject.SetActive(false);
                transform.Find("Msg2").GetComponent<UILabel>().text = msg;
                transform.Find("Msg1").gameObject.SetActive(false);
                transform.Find("Msg2").gameObject.SetActive(true);
                UIEventListener.Get(transform.Find("QianWangBtn").gameObject).onClick = QianWangBtnOnClick;
                transform.Find("JiXuBtn").gameObject.SetActive(false);
                transform.Find("QianWangBtn").gameObject.SetActive(false);
            }
        }
        else
        {
            if (txState == 1)
            {
                ET.TiXianPanel.shiWanCount++;
                transform.Find("BG_apply").gameObject.SetActive(false);
                transform.Find("BG_cg").gameObject.SetActive(true);
                transform.Find("spriteCG").gameObject.SetActive(true);
                transform.Find("Money1").gameObject.SetActive(false);
                transform.Find("Msg1").GetComponent<UILabel>().text = msg;
                transform.Find("Msg1").gameObject.SetActive(true);
                transform.Find("Msg2").gameObject.SetActive(false);
                UIEventListener.Get(transform.Find("JiXuBtn").gameObject).onClick = JiXuBtnOnClick;
                transform.Find("JiXuBtn").gameObject.SetActive(true);
                transform.Find("QianWangBtn").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("BG_apply").gameObject.SetActive(true);
                transform.Find("BG_cg").gameObject.SetActive(false);
                transform.Find("spriteCG").gameObject.SetActive(false);
                transform.Find("Money1").GetComponent<UILabel>().text = txMoney + "元";
                transform.Find("Money1").gameObject.SetActive(false);
                transform.Find("Msg2").GetComponent<UILabel>().text = msg;
                transform.Find("Msg1").gameObject.SetActive(false);
                transform.Find("Msg2").gameObject.SetActive(true);
                UIEventListener.Get(transform.Find("QianWangBtn").gameObject).onClick = QianWangBtnOnClick;
                transform.Find("JiXuBtn").gameObject.SetActive(false);
                // Only non-type-1 panels show QianWangBtn, which leads on to XianShiPanel.
                transform.Find("QianWangBtn").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The two navigation buttons return early when SetIsCanBtn() is false, while the close button
    /// does not check it.
    /// </summary>
    private void QianWangBtnOnClick(GameObject go)
    {
        if (!ET.GlobalOperate.SetIsCanBtn())
        {
            return;
        }
        gameObject.SetActive(false);
        // XianShiPanel is looked up under this object's great-grandparent and activated only if it
        // is not already active.
        if (!transform.parent.parent.parent.transform.Find("XianShiPanel").gameObject.activeSelf)
        {
            transform.parent.parent.parent.transform.Find("XianShiPanel").gameObject.SetActive(true);
        }
    }
    private void JiXuBtnOnClick(GameObject go)
    {
        if (!ET.GlobalOperate.SetIsCanBtn())
        {
            return;
        }
        gameObject.SetActive(false);
    }
    private void CloseOnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// On Android this reverses OnEnable's ad changes by calling ShowHideADView with false and
    /// showing the banner again.
    /// </summary>
    void OnDisable()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ET.GlobalOperate.ShowHideADView(false, true);
            BannerAdMng.ShowBanner();
        }
    }
}

/*
 * Runs a login screen. Awake looks up child objects by fixed paths, hooks their click handlers,
 * registers an event callback and decides from a PlayerPrefs key whether the XieYi dialog must be
 * shown first. The main WXLogin button only proceeds when GlobalOperate.SetIsCanBtn allows it and
 * the XieYiCheck toggle is on. It then shows the mask, tweens the progress bar and calls into
 * AndroidUnity. Buttons WXLogin3 through WXLogin12 each forward a fixed command string to the
 * AdFunctionScript singleton. The event registered in Awake is removed in OnDestroy.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;
using ByteDance.Union;

namespace ET
{
    public class UILoginPanel : MonoBehaviour
    {
        #region 微信登录
        /// <summary> 微信登录 </summary>
        public UIButton WXLogin;
        #endregion
        #region 协议选择
        /// <summary>
        /// Each WXLoginN field is bound in Awake to the child of the same name, and its click goes
        /// to the matching WXLoginOnClickN method.
        /// </summary>
        public UIButton WXLogin0;
        public UIButton WXLogin1;
        public UIButton WXLogin2;
        public UIButton WXLogin3;
        public UIButton WXLogin4;
        public UIButton WXLogin5;
        public UIButton WXLogin6;
        public UIButton WXLogin7;
        public UIButton WXLogin8;
        public UIButton WXLogin9;
        public UIButton WXLogin10;
        public UIButton WXLogin11;
        public UIButton WXLogin12;
        /// <summary>
        /// The toggle's value is the gate that WXLoginOnClick reads. SetXieYiDialog sets it from
        /// PlayerPrefs, and AgreeeOnClick turns it on.
        /// </summary>
        public UIToggle XieYiCheck;

        public UIButton YongHuXieYi;
        public UIButton YinSiZhengChe;

        public UniWebView xywbView;
        /// <summary>
        /// This panel is shown by YongHuXieYiOnClick. Its agree button hides it again, and its
        /// don't-agree button quits the application.
        /// </summary>
        public GameObject xyPanel;
        public UnityEngine.UI.Button xyDontAgreeBtn;
        public UnityEngine.UI.Button xyAgreeBtn;

        public UniWebView yswbView;
        public GameObject ysPanel;
        public UnityEngine.UI.Button ysDontAgreeBtn;
        public UnityEngine.UI.Button ysAgreeBtn;

        /// <summary>
        /// The bar is hidden in Awake. SetMaskUI(true) resets its value to 0, and the value
        /// property below animates it.
        /// </summary>
        public UIProgressBar pBar;

        public GameObject xieYiDialog;

        #endregion
        /// <summary>
        /// Holds the tween started by the most recent SetProgressBar call, and each call replaces
        /// the reference.
        /// </summary>
        private DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> progressTween;

        private void Awake()
        {
            // Transform.Find returns null when the path is missing, so GetComponent would then
            // throw. Every child path used in Awake must exist under this object.
            WXLogin = transform.Find("WXLogin").GetComponent<UIButton>();

            XieYiCheck = transform.Find("XieYiCheck").GetComponent<UIToggle>();
            YongHuXieYi = transform.Find("YongHuXieYi").GetComponent<UIButton>();
            YinSiZhengChe = transform.Find("YinSiZhengChe").GetComponent<UIButton>();

            WXLogin0 = transform.Find("WXLogin0").GetComponent<UIButton>();
            WXLogin1 = transform.Find("WXLogin1").GetComponent<UIButton>();
            WXLogin2 = transform.Find("WXLogin2").GetComponent<UIButton>();
            WXLogin3 = transform.Find("WXLogin3").GetComponent<UIButton>();
            WXLogin4 = transform.Find("WXLogin4").GetComponent<UIButton>();
            WXLogin5 = transform.Find("WXLogin5").GetComponent<UIButton>();
            WXLogin6 = transform.Find("WXLogin6").GetComponent<UIButton>();
            WXLogin7 = transform.Find("WXLogin7").GetComponent<UIButton>();
            WXLogin8 = transform.Find("WXLogin8").GetComponent<UIButton>();
            WXLogin9 = transform.Find("WXLogin9").GetComponent<UIButton>();
            WXLogin10 = transform.Find("WXLogin10").GetComponent<UIButton>();
            WXLogin11 = transform.Find("WXLogin11").GetComponent<UIButton>();
            WXLogin12 = transform.Find("WXLogin12").GetComponent<UIButton>();

            xyPanel = transform.Find("XieYiPanel").gameObject;
            xywbView = transform.Find("XieYiPanel/UniWebView").GetComponent<UniWebView>();
            xyDontAgreeBtn = transform.Find("XieYiPanel/Canvas/Image/DontAgreeBtn").gameObject.GetComponent<UnityEngine.UI.Button>();
            xyAgreeBtn = transform.Find("XieYiPanel/Canvas/Image/AgreeBtn").gameObject.GetComponent<UnityEngine.UI.Button>();


            ysPanel = transform.Find("YinSiPanel").gameObject;
            yswbView = transform.Find("YinSiPanel/UniWebView").GetComponent<UniWebView>();
            ysDontAgreeBtn = transform.Find("YinSiPanel/Canvas/Image/DontAgreeBtn").gameObject.GetComponent<UnityEngine.UI.Button>();
            ysAgreeBtn = transform.Find("YinSiPanel/Canvas/Image/AgreeBtn").gameObject.GetComponent<UnityEngine.UI.Button>();

            pBar = transform.Find("ProgressBar").gameObject.GetComponent<UIProgressBar>();

            // The path is looked up as spelled. The dialog's four buttons are found under its
            // "XieYiCheLue" child below.
            xieYiDialog = transform.Find("XieYiDilog").gameObject;


            // Starts with the progress bar hidden and the login button shown, before
            // SetXieYiDialog decides whether the dialog covers them.
            pBar.gameObject.SetActive(false);
            WXLogin.gameObject.SetActive(true);
            // UIEventListener.Get returns the object's listener component, adding one if needed.
            // onClick is assigned rather than added to, so each object keeps a single click
            // handler.
            UIEventListener.Get(xieYiDialog.transform.Find("XieYiCheLue/AgreeBtn").gameObject).onClick = AgreeeOnClick;
            UIEventListener.Get(xieYiDialog.transform.Find("XieYiCheLue/DontAgreeBtn").gameObject).onClick = DontAgreeeOnClick;
            UIEventListener.Get(xieYiDialog.transform.Find("XieYiCheLue/YongHuBtn").gameObject).onClick = YongHuOnClick;
            UIEventListener.Get(xieYiDialog.transform.Find("XieYiCheLue/YinSiBtn").gameObject).onClick = YinSiOnClick;

            UIEventListener.Get(XieYiCheck.gameObject).onClick = XieYiCheckOnClick;
            UIEventListener.Get(WXLogin.gameObject).onClick = WXLoginOnClick;

            UIEventListener.Get(XieYiCheck.gameObject).onClick = XieYiCheckOnClick;

            UIEventListener.Get(YinSiZhengChe.gameObject).onClick = YinSiZhengCheOnClick;
            UIEventListener.Get(YongHuXieYi.gameObject).onClick = YongHuXieYiOnClick;
            // These uGUI buttons use AddListener, which appends. Awake runs once per component, so
            // each button gets one listener.
            xyDontAgreeBtn.onClick.AddListener(() =>
            {
                XYCloseOnClick();
            });
            ysDontAgreeBtn.onClick.AddListener(() =>
            {
                YSCloseOnClick();
            });
            xyAgreeBtn.onClick.AddListener(() =>
            {
                XYAgreeClick();
            });
            ysAgreeBtn.onClick.AddListener(() =>
            {
                YSAgreeClick();
            });

            UIEventListener.Get(WXLogin0.gameObject).onClick = WXLoginOnClick0;
            UIEventListener.Get(WXLogin1.gameObject).onClick = WXLoginOnClick1;
            UIEventListener.Get(WXLogin2.gameObject).onClick = WXLoginOnClick2;
            UIEventListener.Get(WXLogin3.gameObject).onClick = WXLoginOnClick3;
            UIEventListener.Get(WXLogin4.gameObject).onClick = WXLoginOnClick4;
            UIEventListener.Get(WXLogin5.gameObject).onClick = WXLoginOnClick5;
            UIEventListener.Get(WXLogin6.gameObject).onClick = WXLoginOnClick6;
            UIEventListener.Get(WXLogin7.gameObject).onClick = WXLoginOnClick7;
            UIEventListener.Get(WXLogin8.gameObject).onClick = WXLoginOnClick8;
            UIEventListener.Get(WXLogin9.gameObject).onClick = WXLoginOnClick9;
            UIEventListener.Get(WXLogin10.gameObject).onClick = WXLoginOnClick10;
            UIEventListener.Get(WXLogin11.gameObject).onClick = WXLoginOnClick11;
            UIEventListener.Get(WXLogin12.gameObject).onClick = WXLoginOnClick12;


            // Paired with RemoveEvent in OnDestroy so the event system does not keep calling back
            // into a destroyed panel.
            EventMsgMgr.RegisterEvent(MessageDefine.GetUserChanel, GetUserChanelCallBack);
            // Hides the mask and shows the login button, giving a known state before the dialog
            // check.
            SetMaskUI(false);
            SetXieYiDialog();
        }
        /// <summary>
        /// PlayerPrefs.GetString returns an empty string for a missing key. A first run therefore
        /// shows the dialog with the toggle off, while any stored non-empty value counts as agreed
        /// and hides the dialog.
        /// </summary>
        public void SetXieYiDialog()
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("YongHuXieYi")))
            {
                XieYiCheck.value = false;
                xieYiDialog.gameObject.SetActive(true);
            }
            else
            {
                XieYiCheck.value = true;
                xieYiDialog.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Stores a non-empty value under the same key SetXieYiDialog checks, so later launches
        /// skip the dialog.
        /// </summary>
        public void AgreeeOnClick(GameObject go)
        {
            XieYiCheck.value = true;
            xieYiDialog.gameObject.SetActive(false);
            PlayerPrefs.SetString("YongHuXieYi", "Agreee");
        }
        /// <summary>
        /// Declining quits the application. Application.Quit does nothing in the Unity editor, so
        /// the dialog stays open there.
        /// </summary>
        public void DontAgreeeOnClick(GameObject go)
        {
            Debug.Log("不同意协议");
            Application.Quit();

        }
        /// <summary>
        /// Both dialog buttons reuse the handlers of the main-screen buttons, opening the same
        /// panels.
        /// </summary>
        public void YongHuOnClick(GameObject go)
        {
            YongHuXieYiOnClick(go);
        }
        public void YinSiOnClick(GameObject go)
        {
            YinSiZhengCheOnClick(go);
        }




        #region //方法
        /// <summary>
        /// With flag true, the mask is shown, the bar reset to 0 and the login button hidden. With
        /// false, the mask is hidden and the button shown. The bar's own active state is not
        /// changed here.
        /// </summary>
        public void SetMaskUI(bool flag)
        {
            transform.Find("Mask").gameObject.SetActive(flag);
            if (flag)
            {
                pBar.value = 0;
            }
            WXLogin.gameObject.SetActive(!flag);
        }
        /// <summary>
        /// Wraps pBar.value so the DOTween getter and setter lambdas in SetProgressBar read and
        /// write the bar directly.
        /// </summary>
        private float value
        {
            get
            {
                return pBar.value;
            }
            set
            {
                pBar.value = value;
            }

        }

        /// <summary>
        /// DOTween.To reads the current value when the tween starts and interpolates to target. For
        /// example, after SetMaskUI(true) the bar is at 0, and SetProgressBar(0.15f, 0.2f) moves it
        /// from 0 to 0.15 over 0.2 seconds.
        /// </summary>
        public void SetProgressBar(float target, float duration = 0.5f)
        {
            progressTween = DOTween.To(() => value, x => value = x, target, duration);
        }
        #endregion
        #region //按钮回调
        //同意隐私政策
        private void YSAgreeClick()
        {
            // Only hides the panel. Closing it by agreeing does not change XieYiCheck or
            // PlayerPrefs.
            ysPanel.gameObject.SetActive(false);
        }
        //同意用户政策
        private void XYAgreeClick()
        {
            xyPanel.gameObject.SetActive(false);
        }
        private void XYCloseOnClick()
        {
            // Both don't-agree buttons on the web-view panels quit rather than just closing the
            // panel.
            Application.Quit();
        }
        private void YSCloseOnClick()
        {
            Application.Quit();
        }
        private void YinSiZhengCheOnClick(GameObject go)
        {
            // The panel stays visible until one of its own buttons is pressed.
            ysPanel.gameObject.SetActive(true);
        }
        private void YongHuXieYiOnClick(GameObject go)
        {
            xyPanel.gameObject.SetActive(true);
        }
        private void XieYiCheckOnClick(GameObject go)
        {
        }
        #endregion
        #region //事件回调
        private void GetUserChanelCallBack(object[] objs)
        {
        }

        public void WXLoginOnClick0(GameObject go)
        {
        }
        public void WXLoginOnClick1(GameObject go)
        {
        }
        public void WXLoginOnClick2(GameObject go)
        {
        }
        /// <summary> 激励视频 </summary>
        public void WXLoginOnClick3(GameObject go)
        {
            // Each of WXLoginOnClick3 to WXLoginOnClick12 passes one fixed string to
            // FunctionDispatch. How each string is interpreted is up to AdFunctionScript.
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("reward_normal_v");

        }
        /// <summary> 激励广告展现 </summary>
        public void WXLoginOnClick4(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("reward_show");
        }
        /// <summary> 全屏视频 </summary>
        public void WXLoginOnClick5(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("fullscreen_express_v");


        }
        /// <summary> 普通全屏视频 </summary>
        public void WXLoginOnClick6(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("fullscreen_normal_v");

        }
        /// <summary> 全屏广告展现 </summary>
        public void WXLoginOnClick7(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("fullscreen_show");

        }
        /// <summary> 插屏广告 </summary>
        public void WXLoginOnClick8(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("interstitial_load");
        }
        /// <summary> 插屏广告展现 </summary>
        public void WXLoginOnClick9(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("interstitial_show");
        }
        /// <summary> 开屏广告 </summary>
        public void WXLoginOnClick10(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("splash_normal_load");
        }
        /// <summary> 开屏广告展现 </summary>
        public void WXLoginOnClick11(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("splash_show");

        }
        /// <summary> BannerAd </summary>
        public void WXLoginOnClick12(GameObject go)
        {
            Singeton<AdFunctionScript>.Instance.FunctionDispatch("banner_load_show");
        }


        public void WXLoginOnClick(GameObject go)
        {
            // Checked before the toggle. When it returns false, the click is dropped silently with
            // no toast.
            if (!GlobalOperate.SetIsCanBtn())
                return;
            if (XieYiCheck.value)
            {
                // The mask hides the login button, so it cannot be pressed again while the Android
                // call is in progress.
                SetMaskUI(true);
                // The panel is reached through GlobalOperate.UILoginPanel rather than this. With
                // the bar reset to 0 just above, it animates to 0.15 over 0.2 seconds.
                GlobalOperate.UILoginPanel.GetComponent<UILoginPanel>().SetProgressBar(0.15f, 0.2f);
                (GameObject.Find("UI Root")).GetComponent<AndroidUnity>().UnityCallAndroid("UnityCallAndroid","VXLogin","xxxx");
                return;
            }
            else
            {
                // Reached when the toggle is off, whether because the dialog was never accepted or
                // because the user turned it off.
                ToastManager.Instance.ShowToast("请查看并同意用户协议和隐私政策！");
            }
        }
        #endregion

        void Start() { }
        void Update() { }

        void OnEnable() { }
        void OnDisable() { }

        private void OnDestroy()
        {
            // Mirrors the registration in Awake, using the same message id and method.
            EventMsgMgr.RemoveEvent(MessageDefine.GetUserChanel, GetUserChanelCallBack);
        }

    }
}

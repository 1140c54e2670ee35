/*
 * Stores itself in the static adManager on Awake and, while enabled, listens on EventMsgMgr for
 * six string-named ad events whose handlers only write two log lines each. Its public load,
 * readiness and show methods have empty bodies, so calling them has no effect.
 */
using UnityEngine;

namespace ET
{
    public class TopOnADManager : MonoBehaviour
    {
        /// <summary>
        /// Starts false, and nothing in this class sets it.
        /// </summary>
        public bool sdkIsInit = false;

        /// <summary>
        /// Each Awake overwrites it, so with several instances it refers to the one that woke last.
        /// </summary>
        public static TopOnADManager adManager;

        void Awake()
        {
            adManager = this;
        }

        void OnEnable()
        {
            // Registered on each enable and removed in OnDisable.
            EventMsgMgr.RegisterEvent("ADInitSDK", ADInitSDKCallBack);
            EventMsgMgr.RegisterEvent("ADBanner", ADBannerCallBack);
            EventMsgMgr.RegisterEvent("ADInsteritial", ADInsteritialCallBack);
            EventMsgMgr.RegisterEvent("ADNativeBanner", ADNativeBannerCallBack);
            EventMsgMgr.RegisterEvent("ADVideo", ADVideoCallBack);
            EventMsgMgr.RegisterEvent("ADNative", ADNativeCallBack);
        }

        /// <summary>
        /// Like the other five handlers, it ignores objs and only logs.
        /// </summary>
        private void ADInitSDKCallBack(object[] objs)
        {
            Debug.Log("SDKInit1");
            Debug.Log("SDKInit2");
        }

        private void ADNativeBannerCallBack(object[] objs)
        {
            Debug.Log("开始ADNativeBannerCallBack1");
            Debug.Log("开始ADNativeBannerCallBack2");
        }

        private void ADVideoCallBack(object[] objs)
        {
            Debug.Log("ADVideoCallBack1");
            Debug.Log("ADVideoCallBack2");
        }

        private void ADNativeCallBack(object[] objs)
        {
            Debug.Log("ADNativeCallBack1");
            Debug.Log("ADNativeCallBack2");
        }

        private void ADInsteritialCallBack(object[] objs)
        {
            Debug.Log("ADInsteritialCallBack1");
            Debug.Log("ADInsteritialCallBack12");
        }

        private void ADBannerCallBack(object[] objs)
        {
            Debug.Log("ADBannerCallBack1");
            Debug.Log("ADBannerCallBack2");
        }

        /// <summary>
        /// Removes the same six event names and delegates that OnEnable added; the order does not
        /// matter. Any event added in OnEnable needs a matching removal here.
        /// </summary>
        void OnDisable()
        {
            EventMsgMgr.RemoveEvent("ADBanner", ADBannerCallBack);
            EventMsgMgr.RemoveEvent("ADInsteritial", ADInsteritialCallBack);
            EventMsgMgr.RemoveEvent("ADNativeBanner", ADNativeBannerCallBack);
            EventMsgMgr.RemoveEvent("ADVideo", ADVideoCallBack);
            EventMsgMgr.RemoveEvent("ADNative", ADNativeCallBack);
            EventMsgMgr.RemoveEvent("ADInitSDK", ADInitSDKCallBack);
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// All the public ad methods from here to the end of the class are empty.
        /// </summary>
        public void LoadGdprPage()
        {
        }

        public void LoadNative()
        {
        }

        public void IsReadyNative()
        {
        }

        public void ShowNative()
        {
        }

        public void LoadVideo()
        {
        }

        public void IsReadyVideo()
        {
        }

        public void ShowVideo()
        {
        }

        public void LoadBanner()
        {
        }

        public void IsReadyBanner()
        {
        }

        public void ShowBanner()
        {
        }

        public void LoadIntersitial()
        {
        }

        public void IsReadyIntersitial()
        {
        }

        public void ShowIntersitial()
        {
        }

        public void LoadNativeBanner()
        {
        }

        public void IsReadyNativeBanner()
        {
        }

        public void ShowNativeBanner()
        {
        }
    }
}

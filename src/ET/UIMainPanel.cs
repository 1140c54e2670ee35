/*
 * Drives the main screen. Awake looks up child widgets by path, and OnEnable registers two event
 * handlers, starts the floating bubble tweens, binds the click handlers and refreshes the labels.
 * Fruit and stamina counts are kept in PlayerPrefs as strings. A harvest click shakes the tree and
 * drops ten sprites, and after 1.5 seconds spends one stamina for a random fruit gain. The bubble
 * and button tweens repeat by re-sending their own event when each leg ends, so each step of those
 * loops passes through EventMsgMgr.
 */
namespace ET
{
    using ByteDance.Union;
    using DG.Tweening;
    using LitJson;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Networking;

    public class UIMainPanel : MonoBehaviour
    {
        public UITexture info_Icon;
        public UILabel info_Money;
        public UILabel info_Pow;
        public UIButton info_TiXianBtn;
        public UIButton info_AddPowBtn;
        /// <summary>
        /// Four floating bubbles, added in Awake in order 1 to 4; InitAnimation indexes 0 to 3
        /// directly, so the list must hold four entries.
        /// </summary>
        public List<GameObject> qiPaoList;
        /// <summary>
        /// Clickable children of the four bubbles, each bound to QiPaoHongBaoOnClick in OnEnable.
        /// </summary>
        public List<GameObject> qiPaoBtnList;
        public UIButton tiXianBtn;
        public UIButton operJiaSuBtn;
        public UIButton operJiaoShuiBtn;
        public UIButton operShouHuoBtn;
        public GameObject tree;
        /// <summary>
        /// Starting local y of each hbGOs entry at the same index; SetHongBaoTween uses it to put a
        /// sprite back after its fall.
        /// </summary>
        public List<float> hbPossY;
        public List<GameObject> hbGOs;
        public GameObject TanCuanPanelGO;
        /// <summary>
        /// Guards the harvest delay. It is set when SetDelay starts and cleared when SetDelay
        /// resumes, so clicks within those 1.5 seconds start no second coroutine, though the tree
        /// animation still plays for each click.
        /// </summary>
        public bool isOnClick;
        public GameObject tiXianPanel;
        public UIButton IconFrameBtn;
        /// <summary>
        /// Holds the current tree shake sequence; OnEnable and each harvest animation replace it
        /// with a new one.
        /// </summary>
        private Sequence seq;

        private void Awake()
        {
            Debug.Log("aa1");
            this.info_Icon = base.transform.Find("Info/IconFrame/Icon").GetComponent<UITexture>();
            this.info_Money = base.transform.Find("Info/Money/Label").GetComponent<UILabel>();
            this.info_Pow = base.transform.Find("Info/Pow/Label").GetComponent<UILabel>();
            this.IconFrameBtn = base.transform.Find("Info/IconFrame").GetComponent<UIButton>();
            this.info_TiXianBtn = base.transform.Find("Info/Money/TiXianBtn").GetComponent<UIButton>();
            this.info_AddPowBtn = base.transform.Find("Info/Pow/AddPowBtn").GetComponent<UIButton>();
            this.tree = base.transform.Find("Trees/Tree").gameObject;
            this.qiPaoList = new List<GameObject>();
            this.qiPaoList.Add(base.transform.Find("HbList/QiPao1/QiPao").gameObject);
            this.qiPaoList.Add(base.transform.Find("HbList/QiPao2/QiPao").gameObject);
            this.qiPaoList.Add(base.transform.Find("HbList/QiPao3/QiPao").gameObject);
            this.qiPaoList.Add(base.transform.Find("HbList/QiPao4/QiPao").gameObject);
            this.qiPaoBtnList = new List<GameObject>();
            this.qiPaoBtnList.Add(base.transform.Find("HbList/QiPao1/QiPao/HongBaoBtn").gameObject);
            this.qiPaoBtnList.Add(base.transform.Find("HbList/QiPao2/QiPao/HongBaoBtn").gameObject);
            this.qiPaoBtnList.Add(base.transform.Find("HbList/QiPao3/QiPao/HongBaoBtn").gameObject);
            this.qiPaoBtnList.Add(base.transform.Find("HbList/QiPao4/QiPao/HongBaoBtn").gameObject);
            this.tiXianBtn = base.transform.Find("TiXianGO/TiXianBtn").GetComponent<UIButton>();
            this.operJiaSuBtn = base.transform.Find("Operation/Sprite/JiaShu/OperBtn").GetComponent<UIButton>();
            this.operJiaoShuiBtn = base.transform.Find("Operation/Sprite/JiaoShui/OperBtn").GetComponent<UIButton>();
            this.operShouHuoBtn = base.transform.Find("Operation/Sprite/ShouHuoBtn").GetComponent<UIButton>();
            this.tiXianPanel = base.transform.Find("TiXianPanel").gameObject;
            this.hbPossY = new List<float>();
            this.hbGOs = new List<GameObject>();
            // Finds Sprite1 to Sprite10 and records each one's starting y before hiding it, which
            // keeps hbGOs and hbPossY aligned by index.
            for (int i = 1; i < 11; i++)
            {
                GameObject item = base.transform.Find("Trees/HongBao/Sprite" + i.ToString()).gameObject;
                this.hbGOs.Add(item);
                this.hbPossY.Add(item.transform.localPosition.y);
                item.gameObject.SetActive(false);
            }
            this.isOnClick = false;
            Debug.Log("aa2");
        }

        private void QiPaoHongBaoOnClick(GameObject go)
        {
            // An accountstatus of 2 blocks the action; int.Parse throws if the stored value is
            // empty or not a number.
            if (int.Parse( GlobalOperate.GetUserData("accountstatus")) == 2)
                return;
            // A false result from SetIsCanBtn cancels the click; every click handler in this class
            // starts with the same gate.
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            Debug.Log("汽泡红包OnClick");
            TanCuanPanel.tanCuanScript.ShowPanelByLingQu3();
        }

        /// <summary>
        /// Waits 1.5 seconds, clears isOnClick, then spends one stamina and adds a random fruit
        /// gain. Missing or zero stamina only shows a toast and changes nothing. For example,
        /// stamina "3" and fruit "10" with a roll of 42 become "2" and "52".
        /// </summary>
        public IEnumerator SetDelay()
        {
            yield return new WaitForSeconds(1.5f);
            this.isOnClick = false;
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("software_tili")))
            {
                ToastManager.Instance.ShowToast("体力不足，请先获取体力。");
            }
            else
            {
                int tili = int.Parse(PlayerPrefs.GetString("software_tili"));
                if (tili <= 0)
                {
                    ToastManager.Instance.ShowToast("体力不足，请先获取体力。");
                }
                else
                {
                    tili--;
                    PlayerPrefs.SetString("software_tili", tili.ToString());
                    // Integer Random.Range excludes its upper bound, so the gain is 0 to 99.
                    int gained = UnityEngine.Random.Range(0, 100);

                    // Fruit defaults to "0" when unset, so the parse below gets a number.
                    if (string.IsNullOrEmpty(PlayerPrefs.GetString("software_fruit")))
                    {
                        PlayerPrefs.SetString("software_fruit", "0");
                    }
                    int fruit = int.Parse(PlayerPrefs.GetString("software_fruit"));
                    fruit += gained;
                    PlayerPrefs.SetString("software_fruit", fruit.ToString());
                    ToastManager.Instance.ShowToast("获得了果实：" + gained + "个");
                    // The labels are refreshed through the panel held by GlobalOperate, not
                    // through this instance directly.
                    GlobalOperate.UIMainPanel.GetComponent<UIMainPanel>().SetUIInfoNoBanner();

                }
            }
        }

        /// <summary>
        /// The harvest, speed-up and watering buttons are all bound to this handler. It stretches
        /// the tree sprite's height from 569 to 589 over 0.1s, then swings it to 12, -9, 6, -3 and
        /// 0 degrees in 0.1s steps. It then shrinks the height back over 0.05s. The drop tweens for
        /// all ten sprites start when the stretch ends, alongside the swing.
        /// </summary>
        private void ShouHuoBtnOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!this.isOnClick)
            {
                this.isOnClick = true;
                base.StartCoroutine(this.SetDelay());
            }
            DOTween.To(() => 569, delegate (int x) {
                this.tree.GetComponent<UISprite>().height = x;
            }, 589, 0.1f).OnComplete(delegate {
                this.seq = DOTween.Sequence();
                this.seq.Append(this.tree.transform.DOLocalRotate(new Vector3(0f, 0f, 12f), 0.1f, RotateMode.Fast)).Append(this.tree.transform.DOLocalRotate(new Vector3(0f, 0f, -9f), 0.1f, RotateMode.Fast)).Append(this.tree.transform.DOLocalRotate(new Vector3(0f, 0f, 6f), 0.1f, RotateMode.Fast)).Append(this.tree.transform.DOLocalRotate(new Vector3(0f, 0f, -3f), 0.1f, RotateMode.Fast)).Append(this.tree.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.1f, RotateMode.Fast)).OnComplete(delegate {
                    DOTween.To(() => 589, delegate (int x) {
                        this.tree.GetComponent<UISprite>().height = x;
                    }, 569, 0.05f).OnComplete(delegate {
                        // Height, rotation and position are set outright at the end, so the tree
                        // always rests at height 569, no rotation and local position (0, -214, 0).
                        this.tree.GetComponent<UISprite>().height = 569;
                        this.tree.transform.localRotation = Quaternion.identity;
                        this.tree.transform.localPosition = new Vector3(0f, -214f, 0f);
                    });
                });
                for (int i = 0; i < this.hbGOs.Count; i++)
                {
                    SetHongBaoTween(this.hbGOs[i], i);
                }
            });
        }

        /// <summary>
        /// Puts the four bubbles and the floating withdraw button at their parents' origin, then
        /// sends one event for each so that SetDoTween and SetDoTweenByXianShi begin their loops.
        /// It must run after those handlers are registered, as it does in OnEnable.
        /// </summary>
        private void InitAnimation()
        {
            Debug.Log("aa3");
            Debug.Log("aa5");
            this.qiPaoList[0].transform.localPosition = Vector3.zero;
            this.qiPaoList[1].transform.localPosition = Vector3.zero;
            this.qiPaoList[2].transform.localPosition = Vector3.zero;
            this.qiPaoList[3].transform.localPosition = Vector3.zero;
            this.tiXianBtn.transform.localPosition = Vector3.zero;
            Debug.Log("aa6");
            EventMsgMgr.SendEvent(MessageDefine.StartHBAnimation, new object[] { this.qiPaoList[0].gameObject });
            EventMsgMgr.SendEvent(MessageDefine.StartHBAnimation, new object[] { this.qiPaoList[1].gameObject });
            EventMsgMgr.SendEvent(MessageDefine.StartHBAnimation, new object[] { this.qiPaoList[2].gameObject });
            EventMsgMgr.SendEvent(MessageDefine.StartHBAnimation, new object[] { this.qiPaoList[3].gameObject });
            EventMsgMgr.SendEvent(MessageDefine.XianShiGO, new object[] { this.tiXianBtn.gameObject });
        }

        private void StartAnimation()
        {
        }

        public void SetUIAnchor()
        {
        }

        private void OnEnable()
        {
            this.SetUIAnchor();
            // Both handlers are registered before InitAnimation sends the events that start the
            // tween loops.
            EventMsgMgr.RegisterEvent(MessageDefine.StartHBAnimation, new EventMsgMgr.EventFunc(this.SetDoTween));
            EventMsgMgr.RegisterEvent(MessageDefine.XianShiGO, new EventMsgMgr.EventFunc(this.SetDoTweenByXianShi));
            this.InitAnimation();
            this.seq = DOTween.Sequence();
            UIEventListener.Get(this.operShouHuoBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShouHuoBtnOnClick);
            for (int i = 0; i < this.qiPaoBtnList.Count; i++)
            {
                UIEventListener.Get(this.qiPaoBtnList[i].gameObject).onClick = new UIEventListener.VoidDelegate(this.QiPaoHongBaoOnClick);
            }
            // The speed-up and watering buttons run the same harvest handler as the harvest
            // button.
            UIEventListener.Get(this.operJiaSuBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShouHuoBtnOnClick);
            UIEventListener.Get(this.operJiaoShuiBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShouHuoBtnOnClick);
            UIEventListener.Get(this.info_TiXianBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.TiXianBtnOnClick);
            // The floating withdraw button opens XianShiPanel, while the info bar's withdraw
            // button toggles tiXianPanel.
            UIEventListener.Get(this.tiXianBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.TiXianGetHongBaoOnClick);
            UIEventListener.Get(this.info_AddPowBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.AddPowOnClick);
            UIEventListener.Get(this.IconFrameBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.InfoPanelOnClick);
            this.isOnClick = false;
            // Each enable redraws the avatar, the fruit count and the stamina count.
            this.SetUIInfo();
        }
        private void InfoPanelOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            this.transform.Find("InfoPanel").gameObject.SetActive(true);
        }
        private void AddPowOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            TanCuanPanel.tanCuanScript.ShowPanelByLingQu4();
        }

        public void SetUIInfo()
        {
            base.StartCoroutine(this.SetTouXiang());
            this.SetHongBao();
            this.SetTiLi();
        }

        /// <summary>
        /// Runs the same three refresh steps as SetUIInfo; SetDelay calls this one after changing
        /// the counts.
        /// </summary>
        public void SetUIInfoNoBanner()
        {
            base.StartCoroutine(this.SetTouXiang());
            this.SetHongBao();
            this.SetTiLi();
        }

        public void SetBanner()
        {
            BannerAdMng.ShowBanner();
        }

        private void TiXianGetHongBaoOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            if (!this.transform.Find("XianShiPanel").gameObject.activeSelf)
            {
                this.transform.Find("XianShiPanel").gameObject.SetActive(true);
            }
        }

        private void TiXianBtnOnClick(GameObject go)
        {
            if (int.Parse( GlobalOperate.GetUserData("accountstatus")) == 2)
                return;
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            // Toggles the withdraw panel: an open panel is closed and a closed one is opened.
            if (this.tiXianPanel.gameObject.activeSelf)
            {
                this.tiXianPanel.gameObject.SetActive(false);
            }
            else
            {
                this.tiXianPanel.gameObject.SetActive(true);
            }
        }

        private void JiaoShuiBtnOnClick(GameObject go)
        {
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
                return;
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            TanCuanPanel.tanCuanScript.ShowPanelByLingQu2();
        }

        private void JiaSuBtnOnClick(GameObject go)
        {
            if (int.Parse(GlobalOperate.GetUserData("accountstatus")) == 2)
                return;
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            TanCuanPanel.tanCuanScript.ShowPanelByLingQu1();
        }

        /// <summary>
        /// Downloads the avatar URL from user data as a texture and puts it on info_Icon. An empty
        /// URL sends no request, and an HTTP or network error is only logged, leaving the previous
        /// texture in place.
        /// </summary>
        public IEnumerator SetTouXiang()
        {
            string tx = GlobalOperate.GetUserData("avatar");
            if (!string.IsNullOrEmpty(tx))
            {
                using (UnityWebRequest uwr = UnityWebRequestTexture.GetTexture(tx))
                {
                    yield return uwr.SendWebRequest();
                    // isDone is checked after the yield; a request that is not done is logged as a
                    // bad link and sets no texture.
                    if (uwr.isDone)
                    {
                        if ((uwr.isHttpError || uwr.isNetworkError))
                        {
                            Debug.Log("头像加载出错");
                            Debug.Log("头像加载地址：" + tx);
                        }
                        else
                        {
                          this.info_Icon.mainTexture= DownloadHandlerTexture.GetContent(uwr);
                        }
                       
                    }
                    else
                    {
                        Debug.Log("头像的链接错误");
                    }
                }
            }
        }

        /// <summary>
        /// Shows the fruit count in the money label, saving "0" first when nothing is stored.
        /// </summary>
        public void SetHongBao()
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("software_fruit")))
            {
                PlayerPrefs.SetString("software_fruit", "0");
            }
            this.info_Money.text = PlayerPrefs.GetString("software_fruit");
            Debug.Log("写入红包信息完成");
        }

        /// <summary>
        /// A player with no saved stamina starts with 5; the value is written back so SetDelay
        /// finds it later.
        /// </summary>
        public void SetTiLi()
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("software_tili")))
            {
                PlayerPrefs.SetString("software_tili", "5");
            }
            this.info_Pow.text = PlayerPrefs.GetString("software_tili");
        }
        /// <summary>
        /// Returns the "shandian" user data as an int, or 0 when it is empty; a non-numeric value
        /// makes int.Parse throw.
        /// </summary>
        public int GetTi()
        {
            string sData = GlobalOperate.GetUserData("shandian");
            if (string.IsNullOrEmpty(sData))
            {
                return 0;
            }
            return int.Parse(sData);
        }

        /// <summary>
        /// Shows the "zuanshi" user data in the stamina label, with "0.0" when it is an empty
        /// string.
        /// </summary>
        public void SetZuanShi()
        {
            string sData = GlobalOperate.GetUserData("zuanshi");
            sData = sData == "" ? "0.0" : sData;
            this.info_Pow.text = sData;

            PlayerPrefs.GetString("zuanshi");

        }
        /// <summary>
        /// Moves the object linearly to a random local y between -40 and 400 over 10 to 15 seconds,
        /// keeping x. On completion it re-sends XianShiGO with the same object, which starts the
        /// next leg, so the button drifts up and down.
        /// </summary>
        private void SetDoTweenByXianShi(object[] objs)
        {
            GameObject go = objs[0] as GameObject;
            float posY = UnityEngine.Random.Range(-40f, 400f);
            float time = UnityEngine.Random.Range(10f, 15f);
            go.transform.DOLocalMoveY(posY, time).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                EventMsgMgr.SendEvent(MessageDefine.XianShiGO, new object[] { go });
            });
        }

        /// <summary>
        /// Shows a drop sprite and moves it to a random local y between -220 and -200 over 0.7 to
        /// 1.4 seconds. After one more second it hides the sprite and restores its y from
        /// hbPossY[index], so index must be the sprite's position in hbGOs.
        /// </summary>
        public void SetHongBaoTween(GameObject go, int index)
        {
            go.SetActive(true);
            float posY = UnityEngine.Random.Range(-200f, -220f);
            float time = UnityEngine.Random.Range(0.7f, 1.4f);
            go.transform.DOLocalMoveY(posY, time).OnComplete(delegate ()
            {
                DOTween.Sequence().AppendInterval(1).OnComplete(delegate ()
                {
                    go.SetActive(false);
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, hbPossY[index], go.transform.localPosition.z);
                });
            });
        }

        /// <summary>
        /// Drifts a bubble to a random local point within 35 units of its parent's origin on each
        /// axis, over 3 to 5 seconds. It then re-sends StartHBAnimation for the same bubble, which
        /// chains the next drift.
        /// </summary>
        private void SetDoTween(object[] objs)
        {
            GameObject go = objs[0] as GameObject;
            float posX = UnityEngine.Random.Range(-35f, 35f);
            float posY = UnityEngine.Random.Range(-35f, 35f);
            float time = UnityEngine.Random.Range(3f, 5f);
            go.transform.DOLocalMove(new Vector3(posX, posY, 0), time).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                EventMsgMgr.SendEvent(MessageDefine.StartHBAnimation, new object[] { go });
            });
        }

        /// <summary>
        /// Pairs with the registrations in OnEnable; each later enable registers both handlers
        /// again.
        /// </summary>
        private void OnDisable()
        {
            EventMsgMgr.RemoveEvent(MessageDefine.StartHBAnimation, new EventMsgMgr.EventFunc(this.SetDoTween));
            EventMsgMgr.RemoveEvent(MessageDefine.XianShiGO, new EventMsgMgr.EventFunc(this.SetDoTweenByXianShi));
        }

        private void Start()
        {
        }

        /// <summary>
        /// Shows the server cash value with a 元 suffix and the zuanshi value in the stamina label,
        /// in place of the PlayerPrefs counts that SetUIInfo shows.
        /// </summary>
        public void SetUserData()
        {
            this.info_Money.text = GlobalOperate.GetUserData("cashnum") + "元";
            this.info_Pow.text = GlobalOperate.GetUserData("zuanshi");
        }

        private void Update()
        {
        }

        private void OnDestroy()
        {
        }
    }
}

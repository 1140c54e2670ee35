/*
 * Fills one mission row from a server dictionary and wires its GoBtn, so a tap shows the stored
 * message as a toast and opens the mission's link. SetDicInfo must run before any tap.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// One mission item of XianShiPanel. SetDicInfo takes the server's mission, which must contain
    /// "name", "desc", "amount" and "link".
    /// </summary>
    public class ZhuanQianTask : MonoBehaviour
    {
        public Dictionary<string, string> dic;
        public string msg;

        public void SetDicInfo(Dictionary<string, string> dic, string msg)
        {
            this.dic = dic;
            this.msg = msg;
            transform.Find("Name").GetComponent<UILabel>().text = dic["name"];
            transform.Find("Desc").GetComponent<UILabel>().text = dic["desc"];
            // An amount of "5" reads "+5元"; a missing key throws here, while "link" is read only
            // on tap.
            transform.Find("Amount").GetComponent<UILabel>().text = "+" + dic["amount"] + "元";
            // Assigning replaces any earlier handler, so calling again keeps one.
            UIEventListener.Get(transform.Find("GoBtn").gameObject).onClick = GoBtnOnClick;
        }

        //前往任务
        private void GoBtnOnClick(GameObject go)
        {
            if (!GlobalOperate.SetIsCanBtn())
            {
                return;
            }
            ToastManager.Instance.ShowToast(msg);
            Application.OpenURL(dic["link"]);
        }
    }
}

/*
 * Fills one price entry from a string dictionary. Show stores the dictionary, type, price and id.
 * For type 1 or 2 it then sets the sprite, the limit label and the price label, and activates the
 * object. Any other type leaves the widgets and the active state unchanged.
 */
using System.Collections.Generic;
using ByteDance.Union;
using UnityEngine;

namespace ET
{
    public class ScriptValue : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until Show runs; Show stores whatever type it receives, including values other
        /// than 1 or 2.
        /// </summary>
        public int type = -1;
        public float value_float;
        public string value_string;

        public bool value_bool;
        public string value_id = "";
        public int value_int;

        public Dictionary<string, string> dic;
        // Use this for initialization
        void Start()
        {
        }


        public void Show(Dictionary<string, string> dic, int type)
        {
            this.dic = dic;
            this.type = type;
            // "price" and "id" are read before the type check, so both keys must exist for any
            // type; a missing key makes the dictionary indexer throw KeyNotFoundException.
            this.value_string = dic["price"];
            this.value_id = dic["id"];

            if (type == 1)
            {
                int surplusNum = int.Parse(this.dic["limit"]);
                // A limit of -1 selects the unlimited style; any other number, for example 3, is
                // shown as "剩余3次".
                if (surplusNum == -1)
                {
                    base.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "fkgy_txjm_zsdhk";
                    base.transform.Find("Sprite/Label").GetComponent<UILabel>().text = "无限制";
                }
                else
                {
                    base.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "fkgy_txjm_hsdhk";
                    base.transform.Find("Sprite/Label").GetComponent<UILabel>().text = "剩余" + surplusNum.ToString() + "次";
                }
                base.transform.Find("Label").GetComponent<UILabel>().text = dic["price"] + "元";
                base.gameObject.SetActive(true);
            }
            else if (type == 2)
            {
                int num = int.Parse(this.dic["limit"]);
                base.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "fkgy_txjm_hsdhk";
                base.transform.Find("Sprite/Label").GetComponent<UILabel>().text = "不限次数";
                base.transform.Find("Label").GetComponent<UILabel>().text = dic["price"] + "元";
                base.gameObject.SetActive(true);
            }
        }



        // Update is called once per frame
        void Update()
        {

        }
    }

}

/*
 * Reads values out of JSON text with LitJson, parsing the whole string again on every call and
 * walking fixed paths such as a top-level key or data.user.<key>. Only GetJsonForUser and
 * GetJsonData(string, string) catch lookup failures, returning null or "-1"; the other methods let
 * any parse or lookup exception reach the caller.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace ET
{
    public class JsonOperation
    {

        /// <summary>
        /// 得到jsondata
        /// </summary>
        /// <param name="strJson"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static JsonData GetJson(string strJson, string key)
        {

            return JsonMapper.ToObject(strJson)[key];
        }

        /// <summary>
        /// Despite its name it decrypts nothing: it returns the top-level value as text, and
        /// Network.Post passes that text to DecryptByAES.
        /// </summary>
        public static string GetStringByAes(string strJson, string key)
        {
            return JsonMapper.ToObject(strJson)[key].ToString();
        }
        /// <summary>
        /// 红包使用
        /// </summary>
        /// <param name="strJson"></param>
        /// <returns></returns>
        public static JsonData GetJsonForUser(string strJson)
        {
            // Parsing sits outside the try, so malformed JSON still throws; only a failure while
            // looking up data.user turns into null.
            JsonData p = JsonMapper.ToObject(strJson);
            try
            {
                return p["data"]["user"];
            }
            catch (Exception)
            {
                return null;
            }
            
           
        }



        public static string GetJsonData(string strJson, string key)
        {
            // Every occurrence of "errocde" in the text, including inside values, becomes
            // "errcode" before parsing, so a reply using either spelling can be read under the key
            // "errcode".
            strJson = strJson.Replace("errocde", "errcode");
            JsonData p = JsonMapper.ToObject(strJson);
            try
            {
                return p[key].ToString();
            }
            catch (Exception)
            {
                return "-1";
            }


        }


        //得到jsondata类型
        public static JsonData GetJsonDataByKey(string strJson, string key)
        {

            return JsonMapper.ToObject(strJson)[key];
        }


        //得到jsondata里面的值
        public static string GetJsonDataForJwt(string strJson, string key)
        {
            return JsonMapper.ToObject(strJson)["data"][key].ToString();
        }


        //得到jsondata里面的值
        public static string GetJsonDataForDataKey(string strJson, string key)
        {
            return JsonMapper.ToObject(strJson)["data"][key].ToString();
        }




        //得到数据
        public static List<Dictionary<string, string>> GetJsonDataForArray(string strJson,string key, string[] colName)
        {

            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            foreach (JsonData item in JsonMapper.ToObject(strJson)[key])
            {
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (var i = 0; i < colName.Length; i++)
                {
                    // Only listed columns that exist and aren't null are copied, and any "$" is
                    // removed from the output key, so "$id" is stored as "id". An item that has
                    // none of the columns still adds an empty row. Two names that become equal
                    // after the removal, such as "id" and "$id", make Dictionary.Add throw
                    // ArgumentException.
                    if (item.ContainsKey(colName[i]) && item[colName[i]] != null)
                    {
                        row.Add(colName[i].Replace("$", ""), item[colName[i]].ToString());
                    }
                }
                rows.Add(row);
            }

            return rows;
        }



        //得到data里面的值
        public static string GetJsonDataForUser(string strJson, string key)
        {

            return JsonMapper.ToObject(strJson)["data"]["user"][key].ToString();
        }

        public static string GetJsonData(JsonData json, string key)
        {

            return json[key].ToString();
        }





    }


    





}

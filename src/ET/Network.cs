/*
 * Sends the game's HTTP requests as Unity coroutines and hands each reply to EventMsgMgr.SendEvent
 * under a message name the caller supplies. Post appends a timestamp to the query string, encrypts
 * it with AES-CBC into hex text sent as the form field "param", then reads "param" from the JSON
 * reply and decrypts it. Get and GetChanelInfo skip both cryptographic steps. Key and IV text is
 * fetched from AndroidUnity.au on every cipher call, so that object must be ready before Post or
 * any cipher method runs. The hex helpers and the epoch-based timestamp helpers support these
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace ET
{
    /// <summary>
    /// The request methods are static iterators, so a request is sent only when the iterator is
    /// advanced, for example by starting it as a coroutine on some MonoBehaviour.
    /// </summary>
    public class Network : MonoBehaviour
    {
        public static string KEY = "";
        public static string IV = "";

        // Start is called before the first frame update
        void Start()
        {
        }

        //网络
        public static string chanl_id = "";
        public static string appversion = "";

        /// <summary>
        /// Turns hex text into bytes, two characters per byte, after all spaces are removed: "0A
        /// 1F" becomes "0A1F" and then {0x0A, 0x1F}. Convert.ToByte with base 16 accepts either
        /// letter case and throws FormatException on a pair that isn't hex.
        /// </summary>
        public static byte[] StrToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            // An odd length gets one trailing character so that the halving below covers every
            // character.
            if ((hexString.Length % 2) != 0)
            {
                hexString += " ";
            }

            byte[] returnBytes = new byte[hexString.Length / 2];

            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }

            return returnBytes;
        }


        /// <summary>
        /// Returns uppercase hex, two digits per byte with leading zeros kept, so {0x0A, 0xFF}
        /// gives "0AFF". A null array gives an empty string, not null. StrToHexByte reads this
        /// format back.
        /// </summary>
        public static string ToHexString(byte[] bytes)
        {
            string hexString = string.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }




        /// <summary>
        /// Decrypts hex text, as Post receives it from the reply's param field, using AES in CBC
        /// mode with PKCS7 padding, and reads the plaintext as UTF-8. Key and IV are the whole
        /// UTF-8 bytes of the strings AndroidUnity.au returns, so their lengths must be ones AES
        /// accepts (16, 24 or 32 bytes for the key, 16 for the IV) or the setters throw.
        /// </summary>
        public static string DecryptByAES(string input)
        {
            var keyBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetK());
            var vecBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetV());



            // Null or empty input gives null before any cipher work, though the key strings above
            // have already been fetched. Post then forwards that null as the event payload.
            if (string.IsNullOrEmpty(input)) { return null; }
            byte[] encryptedArray = StrToHexByte(input);

            System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
            rDel.Key = keyBytes;
            rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
            rDel.IV = vecBytes;
            rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();
            // TransformFinalBlock removes the PKCS7 padding. A byte length that isn't a multiple
            // of the 16-byte AES block makes it throw CryptographicException.
            byte[] resultArray = cTransform.TransformFinalBlock(encryptedArray, 0, encryptedArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Performs the same decryption as DecryptByAES(string) on a fixed hex ciphertext held in
        /// the method, and also writes the plaintext to the log.
        /// </summary>
        public static string DecryptByAES()
        {
            string input = "1f377d1834926b7cd4252f01a43019dc26a7e444bf968e49e92d4f466ab263569b2284b079d28d65a0f3afdc7f090e24f603421ddd8259c7d66437ce7b49272ac238234a9084397b90735c16bed378fcb75b532863efb3a579cd7b045eed95cbe5670c8f84611324a1da91b4ca7fd4c07a28f0e88a778737138569f282f35697da71fcf9d2a2fe3e58cbaadb0e88f677582386c0af54bf9c348fca0833e44f2ee0895b4f8e35d39124f38fc1501e7564e709f52d5e1b1ae4657ea85ec9afc04301b9b5d88e80ae49a5195f8498b6c1a49b14f9ef2638b2041710ef023254edc56776772f2fd89eeabb7d373143c1514a280ee77177376488d36ee009d0684e418c84c41ed285e0c78245778762a22735f9277a93f1bdda8c6f220a18c8c1a4f87589a3697eba0151eaca968b4c696a8eae0599133d6c914018a75f40fbd134b77f759384e12051a0e9e3c076519ad29137db7326838a8f2ee61ae7c968c0171c647e7929152c9242087156994322595285bf71276c5b6e6c4229627239e563f7";
            var keyBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetK());
            var vecBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetV());






            if (string.IsNullOrEmpty(input)) { return null; }
            byte[] encryptedArray = StrToHexByte(input);

            System.Security.Cryptography.RijndaelManaged rDel = new System.Security.Cryptography.RijndaelManaged();
            // Setting Key on the next line replaces this size with the key's own length, so the
            // effective size follows the bytes from GetNetK.
            rDel.KeySize = 256;
            rDel.Key = keyBytes;
            rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
            rDel.IV = vecBytes;
            rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            System.Security.Cryptography.ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(encryptedArray, 0, encryptedArray.Length);
            Debug.Log(Encoding.UTF8.GetString(resultArray));
            return Encoding.UTF8.GetString(resultArray);
        }



        /// <summary>
        /// Encrypts a fixed query string held in the method with AES-CBC and PKCS7, logs the
        /// uppercase hex cipher text and returns it.
        /// </summary>
        public static string EncryptByAES()
        {

            string input = "pifuId=2&mobile_mft=HUAWEI&mobile_brand=HONOR&mobile_model=BKL-AL20&is_moni=0&oaid=77ccde7d-3633-7ef9-bbab-fb9f5af308329111&test=0&imei=234435&app_version=1.0.01&system_version=6.2&jwt=JWT_PLACEHOLDER&user_channel=juxiangwan2";
            // The key is the first 32 characters of GetNetK and the IV the first 16 of GetNetV.
            // Substring throws ArgumentOutOfRangeException if either string is shorter, and the
            // byte counts equal the character counts only for single-byte UTF-8 text such as
            // ASCII.
            var keyBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetK().Substring(0, 32));
            var vecBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetV().Substring(0, 16));

            using (AesCryptoServiceProvider aesProvider = new AesCryptoServiceProvider())
            {
                //设置填充模式
                aesProvider.Padding = PaddingMode.PKCS7;
                //设置模式
                aesProvider.Mode = CipherMode.CBC;

                aesProvider.KeySize = 256;
                aesProvider.Key = keyBytes;
                aesProvider.IV = vecBytes;
                using (ICryptoTransform encryptTransform = aesProvider.CreateEncryptor(aesProvider.Key, aesProvider.IV))
                {
                    //加密后的输出流
                    using (MemoryStream encryptedStream = new MemoryStream())
                    {
                        //将加密后的目标流（encryptedStream）转换为加密流
                        using (CryptoStream encryptStream = new CryptoStream(encryptedStream, encryptTransform, CryptoStreamMode.Write))
                        {
                            //将一个字符串传入加密流
                            using (StreamWriter encryptWriter = new StreamWriter(encryptStream))
                            {
                                encryptWriter.Write(input);
                            }
                            // The array is read only after the writer's using block ends:
                            // disposing the writer flushes it and closes the CryptoStream, which
                            // writes the final padded block into encryptedStream.
                            // MemoryStream.ToArray still works after the stream is closed.
                            string result = ToHexString(encryptedStream.ToArray());
                            Debug.Log(result);
                            return result;
                        }
                    }
                }
            }


        }


        /// <summary>
        /// Performs the encryption used by Post: AES-128 in CBC mode with PKCS7 padding, key from
        /// the first 16 characters of GetNetK and IV from the first 16 of GetNetV, with output as
        /// uppercase hex via ToHexString. The StreamWriter encodes the text as UTF-8.
        /// </summary>
        public static string EncryptByAES(string input)
        {

            // Substring throws if either string has fewer than 16 characters, and 16 characters
            // make a 16-byte key only when each is a single UTF-8 byte.
            var keyBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetK().Substring(0, 16));
            var vecBytes = Encoding.UTF8.GetBytes(AndroidUnity.au.GetNetV().Substring(0, 16));

            using (AesCryptoServiceProvider aesProvider = new AesCryptoServiceProvider())
            {
                //设置填充模式
                aesProvider.Padding = PaddingMode.PKCS7;
                //设置模式
                aesProvider.Mode = CipherMode.CBC;
                aesProvider.Key = keyBytes;
                aesProvider.IV = vecBytes;
                using (ICryptoTransform encryptTransform = aesProvider.CreateEncryptor(aesProvider.Key, aesProvider.IV))
                {
                    //加密后的输出流
                    using (MemoryStream encryptedStream = new MemoryStream())
                    {
                        //将加密后的目标流（encryptedStream）转换为加密流
                        using (CryptoStream encryptStream = new CryptoStream(encryptedStream, encryptTransform, CryptoStreamMode.Write))
                        {
                            //将一个字符串传入加密流
                            using (StreamWriter encryptWriter = new StreamWriter(encryptStream))
                            {
                                encryptWriter.Write(input);
                            }
                            // The same order applies as in the parameterless overload: the
                            // writer's disposal above has already pushed the padded last block
                            // into encryptedStream.
                            return ToHexString(encryptedStream.ToArray());
                        }
                    }
                }
            }


        }





        /// <summary>
        /// Sends a plain GET. The caller's StringBuilder is changed in place by appending
        /// "&amp;timestamp=&lt;seconds&gt;", so reusing one builder across calls piles up timestamp
        /// pairs. With url "host/path" and sbParm "id=5", the request goes to
        /// "host/path?id=5&amp;timestamp=..." with seconds from ConvertDateTimeInt.
        /// </summary>
        public static IEnumerator Get(string url, StringBuilder sbParm, string messageName)
        {
            long current = ConvertDateTimeInt(DateTime.Now);
            sbParm.Append("&");
            sbParm.Append($"timestamp={current}");
            url = url + "?" + sbParm.ToString();

            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {
                yield return webRequest.SendWebRequest();
                string res = string.Empty;
                if (webRequest.isHttpError || webRequest.isNetworkError)
                {
                    Debug.Log(webRequest.error);
                }
                else
                {
                    res = webRequest.downloadHandler.text;
                }
                if (string.IsNullOrEmpty(res))
                {
                    Debug.Log("没有返回内容");
                }
                // On an HTTP or network error res stays empty, yet the event is still sent, so
                // listeners of messageName receive an empty string in that case.
                EventMsgMgr.SendEvent(messageName, res);
            }
        }

        /// <summary>
        /// Encrypted POST coroutine. If p is given, p[0] is the event name, and the whole p array
        /// is passed along with the reply, so listeners see the name as its first element. With no
        /// p the request is still sent, but no event follows.
        /// </summary>
        public static IEnumerator Post(string url, StringBuilder sbParm, params string[] p)
        {
            string msgName = "";
            if (p.Length > 0)
            {
                msgName = p[0];
            }
            Debug.Log(msgName);
            // Like Get, this appends the timestamp to the caller's builder in place before the
            // whole query string is encrypted.
            long current = ConvertDateTimeInt(DateTime.Now);
            sbParm.Append("&");
            sbParm.Append($"timestamp={current}");
            Debug.Log(sbParm.ToString());
            string s =
                EncryptByAES(sbParm.ToString());
            Debug.Log("s--->"+s);
            Debug.Log(url);
            // The form carries "a"=1, "c" holding the channel from AndroidUnity.au only when that
            // channel isn't empty, and "param" holding the encrypted hex query.
            WWWForm form = new WWWForm();
            form.AddField("a", 1);
            if (!string.IsNullOrEmpty(AndroidUnity.au.GetChanl()))
            {
                form.AddField("c", AndroidUnity.au.GetChanl());
                Debug.Log("渠道号不为空");
            }
            form.AddField("param", s);
            Debug.Log("c====" + AndroidUnity.au.GetChanl());
            using (UnityWebRequest webRequest = UnityWebRequest.Post(url, form))
            {
                webRequest.useHttpContinue = true;
                // The timeout is in seconds; a request that runs past 60 seconds ends as an error
                // and takes the empty-reply branch.
                webRequest.timeout = 60;
                yield return webRequest.SendWebRequest();
                string res = string.Empty;
                if (webRequest.isHttpError || webRequest.isNetworkError)
                {
                    Debug.Log(webRequest.error);
                }
                else
                {
                    res = webRequest.downloadHandler.text;
                }
                // An empty reply, whether from an error or an empty body, sends no event and calls
                // SetMaskUI(false) instead. This needs GlobalOperate.UILoginPanel to hold an
                // object with a UILoginPanel component.
                if (string.IsNullOrEmpty(res))
                {
                    Debug.Log("没有返回内容，"+url);
                    Debug.Log("没有返回内容s--->"+s);
                    GlobalOperate.UILoginPanel.GetComponent<UILoginPanel>().SetMaskUI(false);
                    yield return null;
                }
                else
                {
                    // The reply must be JSON with a "param" field holding hex cipher text. A
                    // parse, lookup or decryption failure throws out of the coroutine, so no event
                    // is sent in those cases.
                    res = JsonOperation.GetStringByAes(res, "param");
                    Debug.Log(res);

                    res = DecryptByAES(res);
                    Debug.Log(res);


                    Debug.Log("是否有传递登陆消息," + p);


                    if (msgName != "")
                    {
                        EventMsgMgr.SendEvent(msgName, res, p);
                    }
                }
            }
        }



        /// <summary>
        /// Unencrypted POST coroutine for channel data. An empty Parm skips the request and at once
        /// sends an event with an empty payload, even when msgName is empty. Otherwise Parm is sent
        /// as the form field "channel_id", and listeners get the payload, the whole p array and
        /// Parm.
        /// </summary>
        public static IEnumerator GetChanelInfo(string url,string Parm, params string[] p)
        {
            string msgName = "";
            if (p.Length > 0)
            {
                msgName = p[0];
            }
            if (string.IsNullOrEmpty(Parm))
            {
                EventMsgMgr.SendEvent(msgName, "",p,Parm);
            }
            else
            {
               


                WWWForm form = new WWWForm();
                form.AddField("channel_id", Parm);
                using (UnityWebRequest webRequest = UnityWebRequest.Post(url, form))
                {
                    webRequest.useHttpContinue = true;

                    yield return webRequest.SendWebRequest();
                    string res = string.Empty;
                    if (webRequest.isHttpError || webRequest.isNetworkError)
                    {
                        Debug.Log(webRequest.error);
                    }
                    else
                    {
                        res = webRequest.downloadHandler.text;
                        Debug.Log("没有返回内容");
                    }
                    if (string.IsNullOrEmpty(res))
                    {
                        Debug.Log("没有返回内容");
                    }
                    else
                    {
                        // The "param" value is taken as it is, not decrypted as in Post. On an
                        // error the event still goes out with an empty payload when msgName is
                        // set.
                        res = JsonOperation.GetStringByAes(res, "param");
                        Debug.Log(res);
                        Debug.Log(res);
                    }


                    Debug.Log(res);


                    Debug.Log("是否有传递登陆消息," + p);


                    if (msgName != "")
                    {
                        EventMsgMgr.SendEvent(msgName, res, p, Parm);
                    }
                }
            }
            
        }





        /// <summary>
        /// Instance coroutine that builds a login GET URL from a fixed host and fixed query values
        /// plus a seconds timestamp, sends it and only logs the reply; it sends no event.
        /// </summary>
        IEnumerator Get()
        {

            StringBuilder urlSB = new StringBuilder();

            urlSB.Append("https://point.game.example/server/login/wxlogin?");
            StringBuilder sbParm = new StringBuilder();
            sbParm.Append("code=WX_CODE_PLACEHOLDER");
            sbParm.Append("&");
            sbParm.Append($"ceshi={1}");
            sbParm.Append("&");
            sbParm.Append($"pifuId={222333}");
            sbParm.Append("&");
            sbParm.Append($"app_version={"2.1.28"}");
            sbParm.Append("&");
            sbParm.Append($"user_channel={"moguxingqiu1"}");
            sbParm.Append("&");
            long current = ConvertDateTimeInt(DateTime.Now);
            sbParm.Append($"timestamp={current}");
            Debug.Log(current);
            string sbAfter = sbParm.ToString();
            Debug.Log(sbAfter);
            string url = urlSB.ToString() + sbAfter;
            Debug.Log(url);
            using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
            {

                yield return webRequest.SendWebRequest();
                if (webRequest.isHttpError || webRequest.isNetworkError)
                {
                    Debug.Log(webRequest.error);
                }
                else
                {

                    Debug.Log(webRequest.downloadHandler.text);
                }

            }

        }

        /// <summary> 
        /// 将时间转换为Unix时间戳. 
        /// </summary> 
        /// <param name="time">时间.</param> 
        /// <returns>Unix时间戳格式(精确到毫秒).</returns> 
        public static long ConvertDateTimeLong(System.DateTime time)
        {
            // The Unix epoch is converted from UTC to the device's local time, so subtracting a
            // local DateTime such as DateTime.Now gives the time elapsed since the epoch. The cast
            // truncates, so 1999.7 ms gives 1999.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (long)(time - startTime).TotalMilliseconds;
        }

        /// <summary> 
        /// 将时间转换为Unix时间戳. 
        /// </summary> 
        /// <param name="time">时间.</param> 
        /// <returns>Unix时间戳格式(精确到秒).</returns> 
        public static long ConvertDateTimeInt(System.DateTime time)
        {
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Uses the same epoch as ConvertDateTimeLong but counts whole seconds, truncated; Get
            // and Post use it for the timestamp query value.
            return (long)(time - startTime).TotalSeconds;
        }


        /// <summary> 
        /// Unix时间戳 转换为 日期格式
        /// </summary>
        /// <param name="timeStamp">Unix时间戳</param>
        /// <returns>日期格式</returns>
        public static System.DateTime GetTime(string timeStamp)
        {
            System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10,000,000, turning them into
            // 100-nanosecond TimeSpan ticks: "5" becomes 50000000 ticks, 5 seconds after the
            // local-time epoch. Input must be whole seconds in digits, or long.Parse throws.
            long lTime = long.Parse(timeStamp + "0000000");
            System.TimeSpan toNow = new TimeSpan(lTime);
            return dtStart.Add(toNow);
        }




    }
}

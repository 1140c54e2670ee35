// Stand-in for the game's server, which is not rebuilt: it lets the game's code run. It listens on
// 127.0.0.1. POST /NAME takes the form fields a, c and param: param is the hex of AES-128-CBC/PKCS7
// (key and IV from the device settings) of a query string, and the reply is {"param": hex of the
// same cipher of the JSON}. GET /avatar.png gives a blank image. One user a jwt, kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using Stubs;

namespace GameServerStub
{
    public class GameServer : IDisposable
    {
        private const int DailyVideos = 10;
        private const string VideoWaitSeconds = "30";
        private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");

        private class User
        {
            public string id;
            public decimal cash = 1m;
            public decimal missionBalance = 3m;
            public decimal withdrawn;
            public DateTime videoDay;
            public int videos;
        }

        private static readonly JsonSerializerOptions Readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, User> users = new Dictionary<string, User>();
        private readonly System.Random random = new System.Random();
        private int nextId;

        public string Url { get; }

        /// <summary>The query of each monitor report received, in order.</summary>
        public readonly List<Dictionary<string, string>> monitorReports = new List<Dictionary<string, string>>();

        /// <summary>Starts listening on the port; 0 takes a free one.</summary>
        public GameServer(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string name = context.Request.Url.AbsolutePath.Trim('/');
            byte[] body = null;
            string type = "application/json";
            if (context.Request.HttpMethod == "GET" && name == "avatar.png")
            {
                body = BlankPng;
                type = "image/png";
            }
            else if (context.Request.HttpMethod == "POST")
            {
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                Dictionary<string, object> reply = null;
                try
                {
                    reply = Reply(name, ParseQuery(Decrypt(ParseQuery(form)["param"])));
                }
                catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is CryptographicException)
                {
                    context.Response.StatusCode = 400;
                }
                if (reply != null)
                {
                    string json = JsonSerializer.Serialize(reply, Readable);
                    body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new Dictionary<string, string> { { "param", Encrypt(json) } }));
                }
            }
            if (body == null)
            {
                if (context.Response.StatusCode == 200)
                {
                    context.Response.StatusCode = 404;
                }
                body = new byte[0];
            }
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private Dictionary<string, object> Reply(string name, Dictionary<string, string> q)
        {
            User user;
            if (name == "wxlogin")
            {
                string code = Field(q, "code");
                if (code == "")
                {
                    return Error(1, "登录失败，请重试");
                }
                string jwt = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(code)));
                if (!users.TryGetValue(jwt, out user))
                {
                    user = new User { id = (10001 + users.Count).ToString() };
                    users.Add(jwt, user);
                }
                return Ok("data", new Dictionary<string, object> { { "jwt", jwt }, { "user", UserJson(user) } });
            }
            if (name == "monitor")
            {
                monitorReports.Add(q);
                return Ok();
            }
            if (!users.TryGetValue(Field(q, "jwt"), out user))
            {
                return Error(60001, "登录已失效，请重新登录");
            }
            switch (name)
            {
                case "getValue":
                    return Ok("key", Convert.ToHexString(RandomNumberGenerator.GetBytes(8)));
                case "checkVideoCount":
                    if (user.videoDay != DateTime.Today)
                    {
                        user.videoDay = DateTime.Today;
                        user.videos = 0;
                    }
                    if (user.videos >= DailyVideos)
                    {
                        Dictionary<string, object> full = Error(1, "今日视频次数已用完，请明天再来");
                        full.Add("time", VideoWaitSeconds);
                        return full;
                    }
                    user.videos++;
                    return Ok();
                case "giveWeathRedPacket":
                    int fen = random.Next(10, 100);
                    user.cash += fen / 100m;
                    return Ok("hongbao", fen.ToString(), "user", UserJson(user));
                case "videoshan":
                case "clearance":
                    return Ok("user", UserJson(user));
                case "addPreEcpm":
                    return Ok("id", (++nextId).ToString());
                case "insertGuangGaoEcpm":
                    return Ok("id", (++nextId).ToString(), "is_low", "0");
                case "getMissionList":
                    return Ok("balance", Money(user.missionBalance), "msg", "完成试玩即可获得奖励", "mission", Missions());
                case "cashlist":
                    return Ok("tixian_num", Money(user.withdrawn), "data", new[] { Amount("1", "0.3"), Amount("2", "1"), Amount("3", "5") },
                        "tx_type", new[] { new Dictionary<string, string> { { "id", "1" } } });
                case "isDoCash":
                case "docash":
                    decimal money = decimal.Parse(Field(q, "money"), CultureInfo.InvariantCulture);
                    if (money > user.cash)
                    {
                        Dictionary<string, object> refused = Error(1, "余额不足");
                        refused.Add("user", UserJson(user));
                        return refused;
                    }
                    if (name == "isDoCash")
                    {
                        return Ok();
                    }
                    user.cash -= money;
                    user.withdrawn += money;
                    return Ok("tixian_num", Money(money), "user", UserJson(user));
                case "missionCash":
                    decimal amount = decimal.Parse(Field(q, "money"), CultureInfo.InvariantCulture);
                    if (amount > user.missionBalance)
                    {
                        return Error(1, "试玩余额不足");
                    }
                    user.missionBalance -= amount;
                    return Ok("balance", Money(user.missionBalance));
                case "sendTime":
                case "makeUserStatistic":
                case "setTudiLookVideo":
                    return Ok();
                default:
                    return null;
            }
        }

        private Dictionary<string, object> UserJson(User user)
        {
            return new Dictionary<string, object>
            {
                { "id", user.id }, { "avatar", Url + "avatar.png" }, { "accountstatus", "1" }, { "cashfirst", "1" },
                { "excuse_video_tixian_num", "0" }, { "videoInsertRate", "30" }, { "videoInsertTime", "1" },
                { "cashnum", Money(user.cash) }, { "zuanshi", "0" }, { "shandian", "0" }
            };
        }

        private Dictionary<string, string>[] Missions()
        {
            return new[]
            {
                Mission("1", "下载试玩", "下载并试玩3分钟", "0.5"),
                Mission("2", "注册有礼", "注册并完成新手引导", "1")
            };
        }

        private Dictionary<string, string> Mission(string id, string name, string desc, string amount)
        {
            return new Dictionary<string, string>
            {
                { "id", id }, { "icon", Url + "avatar.png" }, { "name", name }, { "desc", desc }, { "amount", amount },
                { "type", "1" }, { "link", Url + "mission/" + id }, { "channel_id", DeviceSettings.Channel }, { "createtime", "2026-12-01 10:00:00" }
            };
        }

        private static Dictionary<string, string> Amount(string id, string price)
        {
            return new Dictionary<string, string> { { "id", id }, { "price", price }, { "$count", "0" }, { "limit", "-1" } };
        }

        private static string Money(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, object> Ok(params object[] pairs)
        {
            Dictionary<string, object> reply = new Dictionary<string, object> { { "errcode", 0 } };
            for (int i = 0; i < pairs.Length; i += 2)
            {
                reply.Add((string)pairs[i], pairs[i + 1]);
            }
            return reply;
        }

        private static Dictionary<string, object> Error(int errcode, string errmsg)
        {
            return new Dictionary<string, object> { { "errcode", errcode }, { "errmsg", errmsg } };
        }

        private static string Field(Dictionary<string, string> q, string key)
        {
            return q.TryGetValue(key, out string value) ? value : "";
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                fields[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return fields;
        }

        private static Aes Cipher()
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(DeviceSettings.NetK);
            return aes;
        }

        private static byte[] IV => Encoding.UTF8.GetBytes(DeviceSettings.NetV);

        private static string Encrypt(string text)
        {
            using (Aes aes = Cipher())
            {
                return Convert.ToHexString(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), IV));
            }
        }

        private static string Decrypt(string hex)
        {
            using (Aes aes = Cipher())
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromHexString(hex), IV));
            }
        }
    }
}

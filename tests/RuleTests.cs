/*
 * Unit-level checks on the rules the game's flows depend on. They cover cooldowns, click gating,
 * ad waits and rates, encryption against the server, JSON fallbacks, list items, the two-key
 * dictionary, red-packet panels, sounds and event removal. Most tests set a static or user-data
 * value directly, call the rule, and assert its result or the toasts and console lines it
 * produces. Time-based rules are driven two ways: timestamps are moved relative to Now, and
 * Engine.Run advances the engine's clock. Tests that need no scene skip Launch and use only the
 * static state GameTest resets.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ByteDance.Union;
using ET;
using Example;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules, branches and error paths that those parts rest on.</summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// The game's own timestamp in milliseconds, the unit the cooldown fields are compared in.
        /// </summary>
        private static long Now => long.Parse(GlobalOperate.GetTimeStampLong());

        [Fact]
        public void AdCooldownHoldsInBothPanelsUntilItEnds()
        {
            LogIn();
            TiXianPanel tiXian = Scene.UI.Find("UIMainPanel/TiXianPanel").GetComponent<TiXianPanel>();
            // A 30-second ad cooldown with the last ad ended 10000 ms ago leaves 30 - 10 = 20
            // seconds. The toast may say 19 or 20 depending on how much time elapses.
            GlobalOperate.SetUserData("guanggao_jiange_cd_t", "30");
            VideoInfo.show_etime_point = Now - 10000;

            Assert.False(TanCuanPanel.tanCuanScript.CheckCD());
            Assert.False(tiXian.CheckCD());
            Assert.All(Toasts, t => Assert.Matches("广告冷却中，请(19|20)秒后尝试", t));

            // 31000 ms ago is past the 30-second cooldown, so both panels allow an ad.
            VideoInfo.show_etime_point = Now - 31000;
            Assert.True(TanCuanPanel.tanCuanScript.CheckCD());
            Assert.True(tiXian.CheckCD());
        }

        [Fact]
        public void AndroidWaitsForAVideoStillLoadingThenPaysIt()
        {
            Application.platform = RuntimePlatform.Android;
            LogIn();
            Tap("UIMainPanel/HbList/QiPao1/QiPao/HongBaoBtn");
            VideoInfo.key = "cached";

            // A load already under way: a second tap restarts the one countdown.
            Singeton<AdFunctionScript>.Instance.isLoading = 1;
            Tap("TanCuanPanel/Panel3/TiXianBtn");
            Tap("TanCuanPanel/Panel3/TiXianBtn");
            // With the load under way, after 8.5 the wait label shows 1 second left, and one more
            // unit closes the panel.
            Engine.Run(8.5f);
            Assert.True(Shown("TanCuanPanel/AdWaitPanel"));
            Assert.Equal("广告加载中，等待1秒", Text("TanCuanPanel/AdWaitPanel/Label"));
            Engine.Run(1);
            Assert.False(Shown("TanCuanPanel/AdWaitPanel"));

            // With no load under way, the wait label starts at 10 seconds. Even so, the panel
            // closes and the packet is paid after just 1.
            Singeton<AdFunctionScript>.Instance.isLoading = 0;
            Tap("TanCuanPanel/Panel3/TiXianBtn");
            Assert.True(Shown("TanCuanPanel/AdWaitPanel"));
            Assert.Equal("广告加载中，等待10秒", Text("TanCuanPanel/AdWaitPanel/Label"));
            Engine.Run(1);

            Assert.False(Shown("TanCuanPanel/AdWaitPanel"));
            Assert.True(Shown("TanCuanPanel/Panel3/ShouXiaPanel"));
        }

        [Fact]
        public void WithdrawalCooldownLastsFifteenSeconds()
        {
            // This runs without Launch; the cooldown uses only VideoInfo's static timestamp.
            VideoInfo.SetTiXianTime();
            Assert.False(VideoInfo.GetTiXianCD());
            Assert.InRange(VideoInfo.GetTiXianWaitTime(), 14, 15);

            // 15001 ms back is just past 15 seconds, so the cooldown ends and the wait is 0.
            VideoInfo.tx_previous_time = Now - 15001;
            Assert.True(VideoInfo.GetTiXianCD());
            Assert.Equal(0, VideoInfo.GetTiXianWaitTime());
        }

        [Fact]
        public void VideoTimeIsTheMillisecondsFromStartToEnd()
        {
            // Start and end are millisecond strings: 4000 - 1000 = 3000.
            VideoInfo.timer_start = "1000";
            VideoInfo.timer_end = "4000";
            VideoInfo.SetTimerEnd();

            Assert.Equal(3000, VideoInfo.video_time);
        }

        [Fact]
        public void WithdrawalTakesTheOneAmountTapped()
        {
            LogIn();
            Tap("UIMainPanel/Info/Money/TiXianBtn");
            Tap(Item(1, 2) + "/Toggle");
            Tap(TiXian + "Panel1/TiXianBtn1");

            Assert.Equal("恭喜提现成功！", Text(Result + "Msg1"));
            // 1.00 minus the tapped amount leaves 0.00, so the second item's 1.00 was taken rather
            // than the default first amount. Only the tapped toggle stays on.
            Assert.Equal("约0.00元", Text(TiXian + "Panel1/Money1"));
            Assert.EndsWith("toggle=True", Scene.Show(Item(1, 2) + "/Toggle"));
            Assert.EndsWith("toggle=False", Scene.Show(Item(1, 1) + "/Toggle"));
        }

        [Fact]
        public void ClickGateRefusesTapsWithinHalfASecond()
        {
            Launch();
            Assert.True(GlobalOperate.SetIsCanBtn());
            Engine.Run(0.4f);
            // At 0.4 after the first accepted call, the gate refuses.
            Assert.False(GlobalOperate.SetIsCanBtn());
            Engine.Run(0.2f);
            // At 0.6 after the first accepted call, the gate opens again. This shows the refused
            // call at 0.4 did not restart the half-second window.
            Assert.True(GlobalOperate.SetIsCanBtn());
        }

        [Theory]
        [InlineData("99", false)]
        [InlineData("0", true)]
        public void InterstitialShowsAfterItsDelayWhenTheRollBeatsTheRate(string rate, bool shown)
        {
            Launch();
            // A rate of 0 lets every roll beat it, so the interstitial shows. 99 must keep it
            // hidden.
            GlobalOperate.SetUserData("videoInsertRate", rate);
            GlobalOperate.SetUserData("videoInsertTime", "0.5");

            TanCuanPanel.tanCuanScript.SetShowAdByRate();
            // The interstitial is delayed by 0.5, so nothing shows at 0.4 in either case.
            Engine.Run(0.4f);
            Assert.DoesNotContain("[Ad] interstitial_show", output.ToString());
            Engine.Run(0.2f);

            Assert.Equal(shown, output.ToString().Contains("[Ad] interstitial_show"));
        }

        [Fact]
        public async Task NetworkAesMatchesTheServersBothWays()
        {
            Launch();
            string code = "code123";
            // The form mimics the game's login request. Its param is encrypted with the game's own
            // key so the server can decrypt it.
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "a", "1" }, { "param", Network.EncryptByAES("jwt=&code=" + code) } });
            HttpResponseMessage response = await new HttpClient().PostAsync(server.Url + "wxlogin", form);
            string reply = await response.Content.ReadAsStringAsync();

            string json = Network.DecryptByAES(JsonOperation.GetStringByAes(reply, "param"));

            Assert.Equal("0", JsonOperation.GetJsonData(json, "errcode"));
            // The server's token must be the uppercase hex SHA-256 of the code, since
            // Convert.ToHexString gives uppercase.
            string jwt = System.Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(code)));
            Assert.Equal(jwt, JsonOperation.GetJsonDataForJwt(json, "jwt"));
            Assert.Equal("hello", Network.DecryptByAES(Network.EncryptByAES("hello")));

            // A 32-character key makes an AES-256 key. Its first 16 characters serve as the CBC
            // IV.
            string key = "0123456789abcdef0123456789ABCDEF";
            System.Environment.SetEnvironmentVariable("GAME_NET_K", key);
            System.Environment.SetEnvironmentVariable("GAME_NET_V", key);
            try
            {
                using Aes aes = Aes.Create();
                aes.Key = Encoding.UTF8.GetBytes(key);
                // The no-argument EncryptByAES output is hex. It must decrypt under the key from
                // the environment variables to a query string starting with "pifuId=2&".
                byte[] sample = aes.DecryptCbc(System.Convert.FromHexString(Network.EncryptByAES()), Encoding.UTF8.GetBytes(key.Substring(0, 16)));
                Assert.StartsWith("pifuId=2&", Encoding.UTF8.GetString(sample));
            }
            finally
            {
                // The variables are cleared even on failure, so later tests use the default key.
                System.Environment.SetEnvironmentVariable("GAME_NET_K", null);
                System.Environment.SetEnvironmentVariable("GAME_NET_V", null);
            }
        }

        [Fact]
        public void JsonReadersAndTheirFallbacks()
        {
            Assert.Equal("0", JsonOperation.GetJsonData("{\"errocde\":0}", "errcode"));
            // A missing key reads as "-1", and a nonzero errcode gives no user object.
            Assert.Equal("-1", JsonOperation.GetJsonData("{\"errcode\":0}", "balance"));
            Assert.Null(JsonOperation.GetJsonForUser("{\"errcode\":1}"));
            Assert.Equal("7", JsonOperation.GetJsonDataForUser("{\"data\":{\"user\":{\"id\":\"7\"}}}", "id"));

            List<Dictionary<string, string>> rows = JsonOperation.GetJsonDataForArray("{\"data\":[{\"id\":\"1\",\"$count\":\"2\"}]}", "data", new[] { "id", "$count" });

            // A requested "$count" field is stored without its dollar sign, as "count".
            Assert.Equal("2", rows[0]["count"]);
            rows = JsonOperation.GetJsonDataForArray("{\"data\":[{\"id\":\"1\"}]}", "data", new[] { "id", "$count" });
            // An optional field absent from a row is left out of that row rather than stored
            // empty.
            Assert.Equal(new[] { "id" }, rows[0].Keys);
        }

        [Fact]
        public void ScriptValueShowsLimitedUnlimitedAndFixedAmounts()
        {
            ScriptValue value = new GameObject("_item1").AddComponent<ScriptValue>();

            // A limit of -1 shows the unlimited label and switches the sprite. A positive limit
            // shows the remaining count.
            value.Show(new Dictionary<string, string> { { "id", "1" }, { "price", "0.3" }, { "limit", "-1" } }, 1);
            Assert.Equal("无限制", value.transform.Find("Sprite/Label").GetComponent<UILabel>().text);
            Assert.Equal("fkgy_txjm_zsdhk", value.transform.Find("Sprite").GetComponent<UISprite>().spriteName);
            value.Show(new Dictionary<string, string> { { "id", "2" }, { "price", "1" }, { "limit", "3" } }, 1);
            Assert.Equal("剩余3次", value.transform.Find("Sprite/Label").GetComponent<UILabel>().text);
            // In group 2, a limit of 0 shows a different unlimited label. The price label and
            // value_string carry the price, "5".
            value.Show(new Dictionary<string, string> { { "id", "0" }, { "price", "5" }, { "limit", "0" } }, 2);

            Assert.Equal("不限次数", value.transform.Find("Sprite/Label").GetComponent<UILabel>().text);
            Assert.Equal("5元", value.transform.Find("Label").GetComponent<UILabel>().text);
            Assert.Equal("5", value.value_string);
            // The object is not under the scene root, so Dispose would not destroy it.
            Object.Destroy(value.gameObject);
        }

        [Fact]
        public void MultiKeyDictionaryGrowsOnReadOnly()
        {
            MultiKeyDictionary<string, int, string> table = new MultiKeyDictionary<string, int, string>();

            Assert.False(table.ContainsKey("a", 1));
            Assert.Empty(table);
            // Reading table["a"] creates the inner dictionary, so the assignment lands in it.
            table["a"][1] = "x";

            Assert.True(table.ContainsKey("a", 1));
            Assert.False(table.ContainsKey("a", 2));
            Assert.Empty(table["b"]);
            // Reading table["b"] also created an entry, so Count, which counts outer keys, is 2.
            Assert.Equal(2, table.Count);
        }

        [Fact]
        public void RedPacketPanelShowsTheAmountOrResetsPanelFour()
        {
            Launch();
            Transform four = Scene.UI.Find("TanCuanPanel/Panel4");
            Transform three = Scene.UI.Find("TanCuanPanel/Panel3");
            four.gameObject.SetActive(true);
            three.gameObject.SetActive(true);

            // Given an amount, Panel4 hides its TiXianBtn and shows the label.
            four.GetComponent<SetHongBaoMoney>().SetHongShow("+12");
            three.GetComponent<SetHongBaoMoney>().SetHongShow("+34");
            Assert.False(four.Find("TiXianBtn").gameObject.activeSelf);
            Assert.Equal("+12", four.Find("Label").GetComponent<UILabel>().text);
            Assert.Equal("+34", three.Find("Label").GetComponent<UILabel>().text);

            // With no argument, Panel4 resets: the button returns and the label is hidden. An
            // empty string on Panel3 leaves its earlier "+34".
            four.GetComponent<SetHongBaoMoney>().SetHongShow();
            three.GetComponent<SetHongBaoMoney>().SetHongShow("");

            Assert.True(four.Find("TiXianBtn").gameObject.activeSelf);
            Assert.False(four.Find("Label").gameObject.activeSelf);
            Assert.Equal("+34", three.Find("Label").GetComponent<UILabel>().text);
        }

        [Fact]
        public void SoundOutOfRangeIsIgnored()
        {
            Launch();

            // Indices 1 and -1 fall outside the sound list and play nothing; 0 plays "collect".
            SoundResScript.sound.PlaySound(1);
            SoundResScript.sound.PlaySound(-1);
            Assert.DoesNotContain("[Sound]", output.ToString());
            SoundResScript.sound.PlaySound(0);

            Assert.Contains("[Sound] collect", output.ToString());
        }

        [Fact]
        public void EventRemoveTakesOnlyTheEqualHandler()
        {
            List<string> calls = new List<string>();
            Recorder a = new Recorder { name = "a", calls = calls };
            Recorder b = new Recorder { name = "b", calls = calls };
            EventMsgMgr.RegisterEvent("TestEvent", a.On);
            EventMsgMgr.RegisterEvent("TestEvent", b.On);

            // A new delegate for the same method and target is equal to the registered one, so it
            // removes a's handler and leaves b's.
            EventMsgMgr.RemoveEvent("TestEvent", new EventMsgMgr.EventFunc(a.On));
            // Removing from or sending to an unregistered event must not throw.
            EventMsgMgr.RemoveEvent("NoSuchEvent", a.On);
            EventMsgMgr.SendEvent("TestEvent", "x");
            EventMsgMgr.SendEvent("NoSuchEvent", "y");

            Assert.Equal(new[] { "b:x" }, calls);
            // The event registry is static, so b is removed to keep later tests clean.
            EventMsgMgr.RemoveEvent("TestEvent", b.On);
        }

        private class Recorder
        {
            public string name;
            public List<string> calls;

            /// <summary>
            /// Records the handler name with the first argument, for example "b:x".
            /// </summary>
            public void On(object[] objs)
            {
                calls.Add(name + ":" + objs[0]);
            }
        }
    }
}

/*
 * End-to-end tests that drive the example game through the same button paths a player would tap.
 * Each test starts from the state GameTest resets, mostly through LogIn, which leaves the main
 * panel showing. The tests check the results on labels, panels, toasts, preferences, the console
 * lines the game writes, and GlobalOperate's coin data. Several tests chain one step's outcome
 * into the next, such as the balance after a withdrawal. Reward flows need two taps on the same
 * claim button: the first leaves VideoInfo.key set, the second pays out.
 */
using System;
using System.Globalization;
using System.IO;
using ByteDance.Union;
using ET;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Each part of the game, tapped through as a person would.</summary>
    public class PlayTests : GameTest
    {
        /// <summary>
        /// One portrait and one landscape size. FlowerBG must mirror Info about zero, and HbList
        /// must sit at 0.623 of Info's height: 812 * 0.623 = 505.876 and 667 * 0.623 = 415.541,
        /// compared to 3 decimals.
        /// </summary>
        [Theory]
        [InlineData(750, 1624, 812f, -552f)]
        [InlineData(1334, 750, 667f, -387f)]
        public void ScreenFitsTheMainPanel(int width, int height, float infoY, float operationY)
        {
            Screen.width = width;
            Screen.height = height;
            LogIn();

            Assert.Equal(width, root.GetComponent<UIRoot>().manualWidth);
            Assert.Equal(infoY, Scene.UI.Find("UIMainPanel/Info").localPosition.y, 3);
            Assert.Equal(-infoY, Scene.UI.Find("UIMainPanel/FlowerBG").localPosition.y, 3);
            Assert.Equal(operationY, Scene.UI.Find("UIMainPanel/Operation").localPosition.y, 3);
            Assert.Equal(infoY * 0.623f, Scene.UI.Find("UIMainPanel/HbList").localPosition.y, 3);
        }

        [Fact]
        public void ConsentIsAskedOnceAndKept()
        {
            // Deleting the new temp file makes preferences start from a missing file, so the
            // consent dialog must appear.
            string file = Path.GetTempFileName();
            File.Delete(file);
            PlayerPrefs.UseFile(file);
            Launch();
            Assert.True(Shown("UILoginPanel/XieYiDilog"));

            Tap(Agree);

            Assert.False(Shown("UILoginPanel/XieYiDilog"));
            Assert.True(Scene.UI.Find("UILoginPanel/XieYiCheck").GetComponent<UIToggle>().value);
            // Pointing at the same file again before the relaunch makes the stored consent be read
            // back. With that, the dialog stays hidden.
            PlayerPrefs.UseFile(file);
            Relaunch();
            Assert.False(Shown("UILoginPanel/XieYiDilog"));
            File.Delete(file);
        }

        [Theory]
        [InlineData("UILoginPanel/XieYiDilog/XieYiCheLue/DontAgreeBtn")]
        [InlineData("UILoginPanel/XieYiPanel/Canvas/Image/DontAgreeBtn")]
        [InlineData("UILoginPanel/YinSiPanel/Canvas/Image/DontAgreeBtn")]
        public void RefusingTheTermsQuits(string refuse)
        {
            // Application.quitting is static, so the handler is removed again before the
            // assertion.
            bool quit = false;
            Action onQuit = () => quit = true;
            Application.quitting += onQuit;
            Launch();
            // Opening both terms pages first makes each of the three refuse buttons reachable by
            // Tap.
            Tap("UILoginPanel/XieYiDilog/XieYiCheLue/YongHuBtn");
            Tap("UILoginPanel/YinSiZhengChe");

            Tap(refuse);

            Application.quitting -= onQuit;
            Assert.True(quit);
        }

        [Fact]
        public void TermsPagesOpenAndAgreeClosesThem()
        {
            Launch();
            Tap("UILoginPanel/XieYiDilog/XieYiCheLue/YongHuBtn");
            Tap("UILoginPanel/XieYiDilog/XieYiCheLue/YinSiBtn");
            Assert.True(Shown("UILoginPanel/XieYiPanel"));
            Assert.True(Shown("UILoginPanel/YinSiPanel"));

            Tap("UILoginPanel/XieYiPanel/Canvas/Image/AgreeBtn");
            Tap("UILoginPanel/YinSiPanel/Canvas/Image/AgreeBtn");

            Assert.False(Shown("UILoginPanel/XieYiPanel"));
            Assert.False(Shown("UILoginPanel/YinSiPanel"));
        }

        [Fact]
        public void LoginNeedsConsentThenShowsTheMainPanel()
        {
            Launch();
            // Before consent, the login tap must give exactly one toast and leave the login panel
            // up.
            Tap("UILoginPanel/WXLogin");
            Assert.Equal("请查看并同意用户协议和隐私政策！", Assert.Single(Toasts));
            Assert.True(Shown("UILoginPanel"));

            Tap(Agree);
            Tap("UILoginPanel/WXLogin");

            Assert.False(Shown("UILoginPanel"));
            Assert.True(Shown("UIMainPanel"));
            // After login, the progress bar sits at 0.15, stamina reads 5, money reads 0, the
            // avatar texture is loaded and coin data is "1.00".
            Assert.Equal(0.15f, Scene.UI.Find("UILoginPanel/ProgressBar").GetComponent<UIProgressBar>().value, 3);
            Assert.Equal("5", Text("UIMainPanel/Info/Pow/Label"));
            Assert.Equal("0", Text("UIMainPanel/Info/Money/Label"));
            Assert.NotNull(Scene.UI.Find("UIMainPanel/Info/IconFrame/Icon").GetComponent<UITexture>().mainTexture);
            Assert.Equal("1.00", GlobalOperate.GetCoinData2());
        }

        [Fact]
        public void HarvestTakesStaminaAndAddsFruitAfterADelay()
        {
            LogIn();
            Tap("UIMainPanel/Operation/Sprite/ShouHuoBtn");
            // Stamina is unchanged straight after the tap; the harvest completes only once the
            // engine has run.
            Assert.Equal("5", Text("UIMainPanel/Info/Pow/Label"));

            Engine.Run(0.5f);

            Assert.Equal("4", Text("UIMainPanel/Info/Pow/Label"));
            // The fruit count comes from preferences, and the money label and the one toast must
            // both quote that same value.
            string fruit = PlayerPrefs.GetString("software_fruit");
            Assert.Equal(fruit, Text("UIMainPanel/Info/Money/Label"));
            Assert.Equal("获得了果实：" + fruit + "个", Assert.Single(Toasts));
        }

        [Fact]
        public void HarvestWithoutStaminaToasts()
        {
            LogIn();
            // Setting the preference directly empties stamina without going through the UI.
            PlayerPrefs.SetString("software_tili", "0");

            Tap("UIMainPanel/Operation/Sprite/ShouHuoBtn");
            Engine.Run(0.5f);

            Assert.Equal("体力不足，请先获取体力。", Assert.Single(Toasts));
            // Stamina stays at "0" after a refused harvest, so it does not go negative.
            Assert.Equal("0", PlayerPrefs.GetString("software_tili"));
        }

        [Fact]
        public void AddStaminaGivesFive()
        {
            LogIn();
            Tap("UIMainPanel/Info/Pow/AddPowBtn");
            Assert.Equal("+5", Text("TanCuanPanel/Panel4/LingQuPanel/Label"));

            // Claiming closes Panel4 and takes the stamina label from 5 to 10.
            Tap("TanCuanPanel/Panel4/LingQuPanel/TiXianBtn");

            Assert.False(Shown("TanCuanPanel/Panel4"));
            Assert.Equal("10", Text("UIMainPanel/Info/Pow/Label"));
        }

        [Fact]
        public void BubbleRedPacketShowsTheServersAmountAndCollects()
        {
            LogIn();
            Tap("UIMainPanel/HbList/QiPao1/QiPao/HongBaoBtn");
            Assert.True(Shown("TanCuanPanel/Panel3/TiXianBtn"));

            Tap("TanCuanPanel/Panel3/TiXianBtn");
            // The first claim tap only leaves a video key set. The second one pays.
            Assert.NotEqual("", VideoInfo.key);
            Tap("TanCuanPanel/Panel3/TiXianBtn");

            // The amount is in fen, 10 to 99. For example, 37 gives a coin balance of 1 + 0.37 =
            // "1.37", formatted with the invariant culture.
            int fen = int.Parse(Text("TanCuanPanel/Panel3/Label").TrimStart('+'));
            Assert.InRange(fen, 10, 99);
            Assert.Equal((1 + fen / 100m).ToString("0.00", CultureInfo.InvariantCulture), GlobalOperate.GetCoinData2());
            Assert.True(Shown("TanCuanPanel/Panel3/ShouXiaPanel"));

            Tap("TanCuanPanel/Panel3/ShouXiaPanel/TiXianBtn");

            Assert.False(Shown("TanCuanPanel/Panel3"));
            // Closing the collected panel plays sound 0, which logs "[Sound] collect".
            Assert.Contains("[Sound] collect", output.ToString());
        }

        [Theory]
        [InlineData(1, "LingQuPanel/TiXianBtn", "ShouXiaPanel/Label", "体力不足，请在右上角增加体力！")]
        [InlineData(2, "LingQuPanel/TiXianBtn", "ShouXiaPanel/Label", "体力不足，请在右上角增加体力！")]
        [InlineData(5, "TiXianBtn", "Label", "您的体力不够，请获取体力。")]
        public void RedPacketPanelsCheckStaminaThenClaim(int panel, string claim, string amount, string noStamina)
        {
            LogIn();
            // The panel is opened through reflection by method name. A missing method makes
            // GetMethod return null and this line throw.
            TanCuanPanel.tanCuanScript.GetType().GetMethod("ShowPanelByLingQu" + panel).Invoke(TanCuanPanel.tanCuanScript, null);
            string path = "TanCuanPanel/Panel" + panel + "/";
            PlayerPrefs.SetString("software_tili", "0");
            Tap(path + claim);
            // With zero stamina, the first claim tap gives exactly one toast, whose text depends
            // on the panel.
            Assert.Equal(noStamina, Assert.Single(Toasts));

            // With stamina restored, the claim again takes two taps, as in the bubble test, before
            // an amount is shown.
            PlayerPrefs.SetString("software_tili", "5");
            Tap(path + claim);
            Tap(path + claim);

            Assert.InRange(int.Parse(Text(path + amount).TrimStart('+')), 10, 99);
            Assert.True(Shown(path + "ShouXiaPanel"));
        }

        [Fact]
        public void WithdrawalFromTheBalanceDirectThenThroughTheVideo()
        {
            LogIn();
            Tap("UIMainPanel/Info/Money/TiXianBtn");
            // After login, the cash balance reads about 1.00 and the mission balance 3.00. Group 1
            // offers three amounts; a fourth item exists but is hidden.
            Assert.Equal("约1.00元", Text(TiXian + "Panel1/Money1"));
            Assert.Equal("3.00", Text(TiXian + "Panel1/Money2"));
            Assert.Equal("0.3元", Text(Item(1, 1) + "/Toggle/Label"));
            Assert.Equal("5元", Text(Item(1, 3) + "/Toggle/Label"));
            Assert.False(Shown(Item(1, 4)));

            // The first withdrawal pays straight away: 1.00 - 0.30 leaves about 0.70.
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.Equal("恭喜提现成功！", Text(Result + "Msg1"));
            Assert.Equal("约0.70元", Text(TiXian + "Panel1/Money1"));
            Tap(Result + "JiXuBtn");

            // The next withdrawal needs two taps. The first shows no result panel; the second
            // pays, leaving 0.70 - 0.30 = 0.40 in both the label and the coin data.
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.False(Shown(Result.TrimEnd('/')));
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.True(Shown(Result + "Msg1"));
            Assert.Equal("约0.40元", Text(TiXian + "Panel1/Money1"));
            Assert.Equal("0.40", GlobalOperate.GetCoinData2());
            Tap(Result + "JiXuBtn");

            // A further attempt right after shows a cooldown toast rather than paying.
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.StartsWith("提现冷却中", Toasts[Toasts.Count - 1]);
        }

        [Fact]
        public void WithdrawalFromTheMissionBalanceSucceedsOrShowsTheFailure()
        {
            LogIn();
            Tap("UIMainPanel/Info/Money/TiXianBtn");
            // A withdrawal from the mission balance takes the default 0.30: 3.00 - 0.30 = 2.70.
            Tap(TiXian + "Panel1/TiXianBtn2");
            Assert.True(Shown(Result + "BG_cg"));
            Assert.Equal("约2.70元", Text(TiXian + "Panel1/Money2"));
            Tap(Result + "JiXuBtn");

            // Choosing group 2's sixth amount makes the next attempt fail. The failure text is
            // shown in Msg2 along with QianWangBtn.
            Tap(Item(2, 6) + "/Toggle");
            Tap(TiXian + "Panel1/TiXianBtn2");

            Assert.True(Shown(Result + "BG_apply"));
            Assert.False(Shown(Result + "BG_cg"));
            Assert.Equal("试玩余额不足", Text(Result + "Msg2"));
            Assert.True(Shown(Result + "QianWangBtn"));
        }

        [Fact]
        public void MissionsListRefreshGoToWithdrawAndOpenALink()
        {
            LogIn();
            Tap("UIMainPanel/TiXianGO/TiXianBtn");
            string grid = "UIMainPanel/XianShiPanel/XianShiTask/Group/Scroll View/Grid/";
            Assert.Equal("3.00", Text("UIMainPanel/XianShiPanel/XianShiTask/Panel1/Label"));
            Assert.Equal("下载试玩", Text(grid + "_item1/Name"));
            Assert.Equal("+1元", Text(grid + "_item2/Amount"));
            Assert.False(Shown(grid + "_item3"));

            // The label is blanked so the assertion after RefreshBtn proves the list was filled
            // again from the server.
            Scene.UI.Find(grid + "_item1/Name").GetComponent<UILabel>().text = "";
            Tap("UIMainPanel/XianShiPanel/XianShiTask/Panel1/RefreshBtn");
            Assert.Equal("下载试玩", Text(grid + "_item1/Name"));

            Tap(grid + "_item1/GoBtn");
            Assert.Equal("完成试玩即可获得奖励", Toasts[Toasts.Count - 1]);
            // GoBtn opens the mission's link on this test's server, and the game logs it as an
            // "[URL]" line.
            Assert.Contains("[URL] " + server.Url + "mission/1", output.ToString());

            Tap("UIMainPanel/XianShiPanel/XianShiTask/Panel1/TiXianBtn");
            Assert.False(Shown("UIMainPanel/XianShiPanel"));
            Assert.True(Shown("UIMainPanel/TiXianPanel"));
            // ZhuanQianBtn leads back to the missions panel, which CloseBtn must then hide.
            Tap(TiXian + "Panel1/ZhuanQianBtn");
            Tap("UIMainPanel/XianShiPanel/XianShiTask/Panel1/CloseBtn");
            Assert.False(Shown("UIMainPanel/XianShiPanel"));
        }

        [Fact]
        public void ResultPanelButtonsAndTheRecordAndInfoPanels()
        {
            LogIn();
            Tap("UIMainPanel/Info/IconFrame");
            Assert.True(Shown("UIMainPanel/InfoPanel"));
            Tap("UIMainPanel/Info/Money/TiXianBtn");
            Tap(TiXian + "Panel1/TiXianRecordBtn");
            Assert.True(Shown(TiXian + "TiXianRecordPanel"));

            // A successful result offers no QianWangBtn, and CloseBtn hides the whole result
            // panel.
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.False(Shown(Result + "QianWangBtn"));
            Tap(Result + "CloseBtn");
            Assert.False(Shown(Result.TrimEnd('/')));

            // A failed withdrawal shows QianWangBtn instead of JiXuBtn. Tapping it swaps the
            // result panel for the missions panel.
            Tap(Item(2, 6) + "/Toggle");
            Tap(TiXian + "Panel1/TiXianBtn2");
            Assert.False(Shown(Result + "JiXuBtn"));
            Tap(Result + "QianWangBtn");

            Assert.False(Shown(Result.TrimEnd('/')));
            Assert.True(Shown("UIMainPanel/XianShiPanel"));
        }

        [Fact]
        public void AndroidShowsTheLoadedAdAndPaysThroughTheReportChain()
        {
            // Switching the platform to Android makes the game go through the ad SDK calls, which
            // log "[Ad]" lines.
            Application.platform = RuntimePlatform.Android;
            LogIn();
            Tap("UIMainPanel/HbList/QiPao1/QiPao/HongBaoBtn");
            Assert.Contains("[Ad] banner_close", output.ToString());

            Tap("TanCuanPanel/Panel3/TiXianBtn");
            Assert.NotEqual("", VideoInfo.key);
            // After the first claim tap, a reward video counts as ready, and the second tap shows
            // it before paying.
            Assert.True(ABURewardVideoAd.isReady());
            Tap("TanCuanPanel/Panel3/TiXianBtn");
            Assert.Contains("[Ad] reward_show", output.ToString());
            int fen = int.Parse(Text("TanCuanPanel/Panel3/Label").TrimStart('+'));
            Assert.Equal((1 + fen / 100m).ToString("0.00", CultureInfo.InvariantCulture), GlobalOperate.GetCoinData2());
            Assert.True(Shown("TanCuanPanel/Panel3/ShouXiaPanel"));
            Tap("TanCuanPanel/Panel3/ShouXiaPanel/TiXianBtn");

            TanCuanPanel.tanCuanScript.ShowPanelByLingQu5();
            // Panel 5 pays here on one tap and costs one stamina, from 5 to 4.
            Tap("TanCuanPanel/Panel5/TiXianBtn");
            Assert.InRange(int.Parse(Text("TanCuanPanel/Panel5/Label").TrimStart('+')), 10, 99);
            Assert.Equal("4", Text("UIMainPanel/Info/Pow/Label"));
            Tap("TanCuanPanel/Panel5/ShouXiaPanel/TiXianBtn");

            Tap("UIMainPanel/Info/Money/TiXianBtn");
            // This is the same direct-then-video withdrawal sequence as the balance test, now on
            // Android. The last tap must show the success message.
            Tap(TiXian + "Panel1/TiXianBtn1");
            Tap(Result + "JiXuBtn");
            Tap(TiXian + "Panel1/TiXianBtn1");
            Tap(TiXian + "Panel1/TiXianBtn1");
            Assert.True(Shown(Result + "Msg1"));
            Assert.Equal("恭喜提现成功！", Text(Result + "Msg1"));
        }

        [Fact]
        public void AnExpiredLoginReachesTheServersMonitor()
        {
            LogIn();
            // An expired token makes the cash list request fail. The game must pass the error code
            // 60001 and the request on to the server's monitor.
            GlobalOperate.SetUserData("jwt", "expired");

            Tap("UIMainPanel/Info/Money/TiXianBtn");

            Assert.Contains(server.monitorReports, r => r["msg"].Contains("60001") && r["request"] == "cashlistβcashlistβ");
        }
    }
}

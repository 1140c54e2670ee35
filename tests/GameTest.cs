/*
 * A base class for xUnit tests that gives each test a fresh game. The constructor redirects
 * console output into a buffer, sets a 750x1334 Windows editor screen, and resets the game's
 * static state: user data, video and ad timers, withdrawal counts, toasts and engine errors.
 * Launch loads the scene against this test's server and lets the engine run. LogIn then taps
 * consent and login. Dispose tears the scene down, stops the server and restores the console, then
 * fails the test if the engine recorded any error. The static helpers read labels and visibility
 * by scene path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ByteDance.Union;
using ET;
using Example;
using GameServerStub;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test gets its own server stand-in on a free port and the example's scene; the statics
    /// the game keeps are reset here, and a test fails if the game threw.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// The paths end in a slash so tests can append child names. Result.TrimEnd('/') gives the
        /// result panel itself.
        /// </summary>
        protected const string Agree = "UILoginPanel/XieYiDilog/XieYiCheLue/AgreeBtn";
        protected const string TiXian = "UIMainPanel/TiXianPanel/Panel/";
        protected const string Result = TiXian + "TiXianApplyPanel/";

        /// <summary>
        /// A separate server for each test. Its Url is what Scene.Load is given, so a test's
        /// requests reach only its own server.
        /// </summary>
        protected readonly GameServer server = new GameServer();
        /// <summary>
        /// Tests search this buffer for the "[Sound]", "[Ad]" and "[URL]" lines the game writes.
        /// </summary>
        protected readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Captured before SetOut replaces it, so Dispose can put the real console back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        protected GameObject root;

        protected GameTest()
        {
            Console.SetOut(output);
            Application.platform = RuntimePlatform.WindowsEditor;
            Screen.width = 750;
            Screen.height = 1334;
            // Tests whose preferences must survive a relaunch call UseFile again with a temp path.
            PlayerPrefs.UseFile(null);
            // userData is a private static field, so reflection swaps in an empty dictionary. If
            // the field were renamed, GetField would return null and this line would throw.
            typeof(GlobalOperate).GetField("userData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, string>());
            VideoInfo.SetClear();
            VideoInfo.tx_previous_time = 0;
            VideoInfo.show_etime_point = 0;
            TiXianPanel.tiXianCount = 0;
            TiXianPanel.shiWanCount = 0;
            Singeton<AdFunctionScript>.Instance.isLoading = 0;
            AdFunctionScript.rewardVideoAdLoadSuccess = false;
            ToastManager.Instance.shown.Clear();
            // Cleared so the check in Dispose sees only errors raised during this test.
            Engine.errors.Clear();
        }

        protected void Launch()
        {
            root = Scene.Load(server.Url);
            Engine.Run(1);
        }

        protected void Relaunch()
        {
            // Destroying the old root first keeps a single scene loaded after the reload.
            UnityEngine.Object.Destroy(root);
            Launch();
        }

        protected void LogIn()
        {
            Launch();
            Tap(Agree);
            Tap("UILoginPanel/WXLogin");
        }

        protected static void Tap(string path)
        {
            Scene.Tap(path);
        }

        protected static string Text(string path)
        {
            // Throws if the path does not resolve or the object has no UILabel.
            return Scene.UI.Find(path).GetComponent<UILabel>().text;
        }

        protected static bool Shown(string path)
        {
            return Scene.UI.Find(path).gameObject.activeInHierarchy;
        }

        /// <summary>
        /// The live list, not a copy, so tests can read the latest toast after further taps.
        /// </summary>
        protected static List<string> Toasts => ToastManager.Instance.shown;

        /// <summary>
        /// For example, Item(1, 3) gives "UIMainPanel/TiXianPanel/Panel/Group1/Scroll
        /// View/Grid/_item3".
        /// </summary>
        protected static string Item(int group, int i)
        {
            return TiXian + "Group" + group + "/Scroll View/Grid/_item" + i;
        }

        public void Dispose()
        {
            if (root != null)
            {
                UnityEngine.Object.Destroy(root);
            }
            server.Dispose();
            Console.SetOut(console);
            // The console is restored before this assertion, so a failure here does not leave
            // output redirected for later tests.
            Assert.Empty(Engine.errors);
        }
    }
}

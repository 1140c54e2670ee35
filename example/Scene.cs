// The engine's part: the scene the game loads (only the nodes that carry scripts, the popups that
// start hidden, and the scene's settings), and a person's taps on it.
using ET;
using UnityEngine;

namespace Example
{
    public static class Scene
    {
        /// <summary>The UI node; tap and show paths are below it.</summary>
        public static Transform UI => GameObject.Find("UI Root").transform.Find("Camera/UI");

        /// <summary>Builds the scene hidden, then shows it: Awake and OnEnable run, parents first.</summary>
        public static GameObject Load(string serverUrl)
        {
            GameObject root = new GameObject("UI Root");
            root.SetActive(false);
            root.AddComponent<UIRoot>();
            root.AddComponent<AndroidUnity>().serverUrl = serverUrl;
            root.AddComponent<TopOnADManager>();
            root.AddComponent<SoundResScript>().audioClips = new[] { new AudioClip { name = "collect" } };
            root.AddComponent<AudioSource>();
            Transform ui = Add<SetSceneSize>(root.transform, "Camera").transform.Find("UI");
            ui.gameObject.AddComponent<GlobalOperate>();

            Add<UILoginPanel>(ui, "UILoginPanel");
            Hide(ui, "UILoginPanel/XieYiPanel");
            Hide(ui, "UILoginPanel/YinSiPanel");

            GameObject main = Hide(ui, "UIMainPanel");
            main.AddComponent<UIMainPanel>();
            main.AddComponent<SetAnchor>();
            Hide(ui, "UIMainPanel/TiXianPanel").AddComponent<TiXianPanel>();
            Hide(ui, "UIMainPanel/TiXianPanel/Panel/TiXianApplyPanel").AddComponent<TiXianShengQingPanel>();
            Hide(ui, "UIMainPanel/TiXianPanel/Panel/TiXianRecordPanel");
            for (int i = 1; i < 13; i++)
            {
                for (int group = 1; group <= 2; group++)
                {
                    string toggle = "UIMainPanel/TiXianPanel/Panel/Group" + group + "/Scroll View/Grid/_item" + i + "/Toggle";
                    ui.Find(toggle).gameObject.AddComponent<UIToggle>().group = group;
                }
            }
            Hide(ui, "UIMainPanel/XianShiPanel").AddComponent<XianShiPanel>();
            Hide(ui, "UIMainPanel/InfoPanel");

            Add<TanCuanPanel>(ui, "TanCuanPanel");
            for (int i = 1; i <= 5; i++)
            {
                Hide(ui, "TanCuanPanel/Panel" + i).AddComponent<SetHongBaoMoney>();
            }
            Hide(ui, "TanCuanPanel/AdWaitPanel");

            Add<EffectManager>(root.transform, "EffectManager");
            Add<RotationUniform>(root.transform, "EffectManager/Effect");

            root.SetActive(true);
            return root;
        }

        private static GameObject Add<T>(Transform parent, string path) where T : Component
        {
            GameObject go = parent.Find(path).gameObject;
            go.AddComponent<T>();
            return go;
        }

        private static GameObject Hide(Transform parent, string path)
        {
            GameObject go = parent.Find(path).gameObject;
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// A tap on a shown node: a toggle flips (one of a group turns on), then the node's onClick
        /// and button run; then one second of frames.
        /// </summary>
        public static void Tap(string path)
        {
            GameObject go = UI.Find(path).gameObject;
            if (!go.activeInHierarchy)
            {
                System.Console.WriteLine("[Tap] " + path + " is hidden");
            }
            else
            {
                Engine.Guard(() =>
                {
                    if (go.TryGetComponent(out UIToggle toggle))
                    {
                        toggle.value = toggle.group != 0 || !toggle.value;
                    }
                    if (go.TryGetComponent(out UIEventListener listener) && listener.onClick != null)
                    {
                        listener.onClick(go);
                    }
                    if (go.TryGetComponent(out UnityEngine.UI.Button button))
                    {
                        button.onClick.Invoke();
                    }
                });
            }
            Engine.Run(1);
        }

        /// <summary>What a person sees of the node: shown or hidden, its text, toggle and picture.</summary>
        public static string Show(string path)
        {
            GameObject go = UI.Find(path).gameObject;
            string seen = path + ": " + (go.activeInHierarchy ? "shown" : "hidden");
            if (go.TryGetComponent(out UILabel label))
            {
                seen += " text=\"" + label.text + "\"";
            }
            if (go.TryGetComponent(out UIToggle toggle))
            {
                seen += " toggle=" + toggle.value;
            }
            if (go.TryGetComponent(out UITexture texture))
            {
                seen += " picture=" + (texture.mainTexture != null ? "loaded" : "none");
            }
            return seen;
        }
    }
}

// Stand-in for the NGUI widgets the game's panels use (UILabel, UISprite, UITexture, UIButton,
// UIToggle, UIProgressBar, UIRoot, UIEventListener): components that hold what is shown. Nothing is
// drawn; the host taps by running a toggle's flip and the onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public int height;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
}

/// <summary>A check box; the toggles of one group other than 0 are one choice.</summary>
public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> awake = new List<UIToggle>();

    public int group;
    private bool on;

    /// <summary>Turning a grouped toggle on turns the others of its group off.</summary>
    public bool value
    {
        get { return on; }
        set
        {
            on = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in awake)
                {
                    if (other != this && other.group == group)
                    {
                        other.on = false;
                    }
                }
            }
        }
    }

    private void Awake()
    {
        awake.Add(this);
    }

    private void OnDestroy()
    {
        awake.Remove(this);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth;
    public int manualHeight;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>();
    }
}

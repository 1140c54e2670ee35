// Stand-in for the NGUI widgets the game's panels use (UILabel, UISprite, UITexture, UIButton,
// UIToggle, UIProgressBar, UIRoot, UIEventListener): components that hold what is shown. Nothing is
// drawn; the host taps by running a toggle's flip and the onClick delegates.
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

public class UIToggle : MonoBehaviour
{
    public bool value;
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

/*
 * Measures the screen against a 750×1334 reference layout and stores the ratios in static fields
 * for other components such as SetAnchor. It also sets the parent UIRoot's manual size to the real
 * screen size. It then scales this object and two login-panel images uniformly.
 */
using UnityEngine;
using System.Collections;

public class SetSceneSize : MonoBehaviour
{
    public static int width;
    public static int height;
    public static float s_w;
    public static float s_h;
    public static float scale;
    public static float s_h_1;
    public static float d_s_w;
    public static float d_s_h;

    void Awake()
    {
        width = Screen.width;
        height = Screen.height;
        transform.parent.GetComponent<UIRoot>().manualWidth = width;
        transform.parent.GetComponent<UIRoot>().manualHeight = height;
        Debug.Log(width);
        Debug.Log(height);
        // s_ ratios scale reference to screen, and d_s_ ratios are their inverses. Dividing by a
        // float literal keeps these as float divisions.
        s_w = width / 750f;
        s_h = height / 1334f;
        d_s_w = 750f / width;
        d_s_h = 1334f / height;
        // The smaller ratio is used so the whole reference layout fits. Example: 1080×1920 gives
        // s_w 1.44 and s_h about 1.439, so scale is about 1.439.
        if (s_w > s_h)
        {
            scale = s_h;
        }
        else
        {
            scale = s_w;
        }

        transform.localScale = new Vector3(scale, scale, 1);

        Debug.Log("-=-=-==width========================="+width);
        Debug.Log("-=-=-==height=========================" + height);
        Debug.Log("-=-=-===========================" + scale);

        // s_h_1 is the reference height in screen pixels at that scale.
        s_h_1 = scale * 1334;
        transform.Find("UI/UILoginPanel/XieYiPanel/Canvas/Image").GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);
        transform.Find("UI/UILoginPanel/YinSiPanel/Canvas/Image").GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);
    }

    IEnumerator SetScreen()
    {
        transform.localScale = new Vector3(scale, scale, 1);
        yield return null;
    }
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}

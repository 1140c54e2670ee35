/*
 * Places four named child objects vertically using the static screen factors in SetSceneSize.
 * Start calls SetAnchorSize, which therefore relies on SetSceneSize.Awake having already filled
 * those fields. Awake finds the children by name and exposes this component through the static
 * instance field, so other code can call SetAnchorSize again later.
 */
using UnityEngine;

public class SetAnchor : MonoBehaviour
{
    public static SetAnchor instance;
    public GameObject infoGO;
    public GameObject qiPaoGO;
    public GameObject operationGO;
    public GameObject flowerGO;

    void Awake()
    {
        infoGO = transform.Find("Info").gameObject;
        qiPaoGO = transform.Find("HbList").gameObject;
        operationGO = transform.Find("Operation").gameObject;
        flowerGO = transform.Find("FlowerBG").gameObject;
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        SetAnchorSize();

    }

    public void SetAnchorSize()
    {
        Debug.Log(SetSceneSize.height);
        Debug.Log(SetSceneSize.d_s_w);
        Debug.Log(SetSceneSize.d_s_h);

        float infoY;
        // When s_h <= s_w, height limits the fit, so offsets use d_s_h (1334/height); otherwise
        // they use d_s_w (750/width). Example: height 1334 with d_s_h 1 puts Info at y 667,
        // FlowerBG at -667, HbList at about 415.5 (667*0.623) and Operation at -387.
        if (SetSceneSize.s_h <= SetSceneSize.s_w)
        {
            infoY = ((SetSceneSize.height / 2f) * SetSceneSize.d_s_h);
            infoGO.transform.localPosition = new Vector3(0, infoY , 0);

            flowerGO.transform.localPosition = new Vector3(0, -(SetSceneSize.height / 2f * SetSceneSize.d_s_h), 0);
            qiPaoGO.transform.localPosition = new Vector3(0, ((SetSceneSize.height / 2f) * SetSceneSize.d_s_h) * 0.623f, 0);
            operationGO.transform.localPosition = new Vector3(0, -(SetSceneSize.height / 2f * SetSceneSize.d_s_h) + 280, 0);

            Debug.Log("正在按宽度缩放-=-=--===-==-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-");
        }
        else
        {
            // This is the same layout with the width-based factor, except that Operation is placed
            // 260 above the bottom instead of 280.
            infoY = SetSceneSize.height / 2f * SetSceneSize.d_s_w;
            flowerGO.transform.localPosition = new Vector3(0, -(SetSceneSize.height / 2f * SetSceneSize.d_s_w), 0);

            infoGO.transform.localPosition = new Vector3(0, infoY , 0);


            qiPaoGO.transform.localPosition = new Vector3(0, ((SetSceneSize.height / 2f) * SetSceneSize.d_s_w) * 0.623f, 0);
            operationGO.transform.localPosition = new Vector3(0, -(SetSceneSize.height / 2f * SetSceneSize.d_s_w) + 260, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}

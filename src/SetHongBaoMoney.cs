/*
 * Configures one of several numbered panels whose index comes from its GameObject name. Awake sets
 * each panel's starting state, and SetHongShow later shows a given text or restores that starting
 * state. The child objects Label, SpriteHB and TiXianBtn are toggled by index. isJiaShuJiaoShui is
 * reset to -1 whenever the object is disabled.
 */
using UnityEngine;

public class SetHongBaoMoney : MonoBehaviour {
    int index = -1;
    
    void Awake()
    {
        // The index is the name with "Panel" removed, so "Panel3" gives 3. int.Parse throws if
        // what remains is not an integer.
        string str = gameObject.name.Replace("Panel", "");
        index = int.Parse(str);

        // Panels 1 and 3 start with empty label text. Panel 4 starts with TiXianBtn shown and the
        // sprite and label hidden. Any other index changes nothing.
        switch (index)
        {
            case 1:
                transform.Find("Label").GetComponent<UILabel>().text = "";
                break;
            case 2:
                break;
            case 3:
                transform.Find("Label").GetComponent<UILabel>().text = "";
                break;
            case 4:
                transform.Find("TiXianBtn").gameObject.SetActive(true);
                transform.Find("SpriteHB").gameObject.SetActive(false);
                transform.Find("Label").gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }
    // Use this for initialization
    void Start () {
	
	}

    public int isJiaShuJiaoShui = -1;

    void OnEnable()
    {


        
    }

    private void OnDisable()
    {
        isJiaShuJiaoShui = -1;

    }
    // Update is called once per frame
    void Update () {

    }

    public void SetHongShow(string hongBao=null)
    {

        // Null or empty input affects only panel 4, returning it to its Awake state. The other
        // panels keep whatever label they last showed.
        if (string.IsNullOrEmpty(hongBao))
        {
            switch (index)
            {
                case 4:
                    transform.Find("TiXianBtn").gameObject.SetActive(true);
                    transform.Find("SpriteHB").gameObject.SetActive(false);
                    transform.Find("Label").gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }
        else {
            switch (index)
            {
                case 1:
                    transform.Find("Label").GetComponent<UILabel>().text = hongBao;
                    transform.Find("Label").gameObject.SetActive(true);
                    break;
                case 2:
                    break;
                case 3:
                    transform.Find("Label").GetComponent<UILabel>().text = hongBao;
                    transform.Find("Label").gameObject.SetActive(true);
                    break;
                // Panel 4 swaps TiXianBtn for SpriteHB plus the label showing the given text.
                case 4:
                    transform.Find("TiXianBtn").gameObject.SetActive(false);
                    transform.Find("SpriteHB").gameObject.SetActive(true);
                    transform.Find("Label").GetComponent<UILabel>().text = hongBao;
                    transform.Find("Label").gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        
    }
}

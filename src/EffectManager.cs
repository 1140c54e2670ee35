using UnityEngine;

/// <summary>
/// The collect effect: its Effect child shown anew, with sound 0.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void StartPlay()
    {
        GameObject effect = transform.Find("Effect").gameObject;
        effect.SetActive(false);
        effect.SetActive(true);
        SoundResScript.sound.PlaySound(0);
    }
}

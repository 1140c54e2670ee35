using UnityEngine;

public class SoundResScript : MonoBehaviour {

	//音效数组
    public AudioClip[] audioClips;

    public static SoundResScript sound;
    // Use this for initialization
    void Awake()
    {
        sound = this;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlaySound(int index)
    {
        // Out-of-range indices are ignored instead of throwing.
        if (index>=audioClips.Length||index<0)
        {
            return;
        }
        // PlayOneShot lets effects overlap. It needs an AudioSource on this object.
        GetComponent<AudioSource>().PlayOneShot(audioClips[index]);
    }
}

using UnityEngine;

public class RotationUniform : MonoBehaviour {
    private int index;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        if (gameObject.activeSelf)
        {
            index++;
            // A new random orientation is applied every third frame, then the counter restarts.
            if (index >= 3 )
            {
                transform.localRotation = Random.rotationUniform;
                index = 0;
            }
        }

    }
}

using UnityEngine;

namespace ET
{
    /// <summary>
    /// Carries no behaviour; every lifecycle method is empty.
    /// </summary>
    public class TopOnSdk : MonoBehaviour
    {
        void Awake()
        {
            
        }

        // Start is called before the first frame update
        void Start()
        {
          
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}

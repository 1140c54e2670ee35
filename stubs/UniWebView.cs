// Stand-in for the UniWebView plugin's web view component: empty, the page is the host's.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
}

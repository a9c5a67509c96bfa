// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV3 script: only the type of a field, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
}

/*
 * Keeps one persistent object that starts a Flurry session and forwards event names to it, also
 * writing each name to the Unity log.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static Analytics instance;

    public string propertyID = string.Empty;

    void Awake()
    {
        // A later copy destroys its own GameObject at once, so the first instance survives scene
        // loads.
        if (instance)
        {
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
        else
        {
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    void Start()
    {
        Prime31.FlurryAnalytics.startSession(propertyID, false);
    }

    public void LogEvent(string title)
    {
        Debug.Log("Flurry Analytics - Screen --> " + title);
        Prime31.FlurryAnalytics.logEvent(title);
    }

    /// <summary>
    /// The second argument is ignored.
    /// </summary>
    public void LogEvent(string title, string useless)
    {
        Debug.Log("Flurry Analytics - Screen --> " + title);
        Prime31.FlurryAnalytics.logEvent(title);
    }
}

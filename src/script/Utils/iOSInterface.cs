/*
 * Provides one long-lived iOSInterface component that other code reaches through Instance, which
 * creates its own GameObject if none exists in the scene. Text passed to Message is logged and
 * then forwarded to whatever handler is set in OnMessage.
 */
using UnityEngine;

public class iOSInterface : MonoBehaviour
{

    private static iOSInterface instance;

    public static iOSInterface Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(iOSInterface)) as iOSInterface;
                if (null == instance)
                {
                    instance = new GameObject("iOSInterface").AddComponent<iOSInterface>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // Keeps the object across scene loads so the cached instance stays valid.
        DontDestroyOnLoad(this);
    }

    public delegate void MessageCallback(string result);

    public MessageCallback OnMessage;

    public bool UnityFocus()
    {
        return false;
    }

    protected void Message(string message)
    {
        Debug.Log(string.Format("iOSInterface: {0}", message));
        if (OnMessage != null)
        {
            OnMessage(message);
        }
    }
}

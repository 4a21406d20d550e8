// Stand-in for the push-notification plugin component (PushNotificator): a plain component; a desktop player gets no pushes.
using UnityEngine;

public class PushNotificator : MonoBehaviour
{
}

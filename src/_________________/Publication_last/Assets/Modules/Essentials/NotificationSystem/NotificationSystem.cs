using UnityEngine;

#if UNITY_IPHONE
using iAdsPro;
using NotificationServices = UnityEngine.iOS.NotificationServices;
using NotificationType = UnityEngine.iOS.NotificationType;
#endif

namespace MIVIZA.Essentials
{
    public class NotificationSystem : MonoBehaviour
    {
        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}

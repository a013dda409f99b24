/*
 * Hides its game object until Manager reports that it is initialized. Start deactivates the object
 * and subscribes if needed; the handler then reactivates it and unsubscribes.
 */
using UnityEngine;

namespace UTNotifications
{

    public class WaitForInitialized : MonoBehaviour
    {
        private void Start()
        {
            if (!Manager.Instance.Initialized)
            {
                Manager.Instance.OnInitialized += OnInitialized;

                // Deactivating the object does not call OnDestroy, so the subscription stays in
                // place while the object is hidden.
                gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            // This skips unsubscribing when the Manager instance is already gone, for example
            // during teardown.
            if (Manager.Instance != null)
            {
                Manager.Instance.OnInitialized -= OnInitialized;
            }
        }

        private void OnInitialized()
        {
            gameObject.SetActive(true);
            Manager.Instance.OnInitialized -= OnInitialized;
        }
    }

}

/*
 * Saves a toggle's state in PlayerPrefs as 1 or 0 under a key from SampleUtils.UniqueName. Awake
 * restores it, and each change is written back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{

    [RequireComponent(typeof(Toggle))]
    public class RememberValueToggle : MonoBehaviour
    {
        private Toggle toggle;
        private string uniqueName;

        private void Awake()
        {
            toggle = GetComponent<Toggle>();
            uniqueName = SampleUtils.UniqueName(transform);

            // The saved value is applied before the listener is added, so restoring it does not
            // trigger a write.
            toggle.isOn = PlayerPrefs.GetInt(uniqueName, toggle.isOn ? 1 : 0) != 0;
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        private void OnValueChanged(bool value)
        {
            PlayerPrefs.SetInt(uniqueName, value ? 1 : 0);
        }
    }

}

/*
 * Saves an input field's text in PlayerPrefs under a key that SampleUtils.UniqueName builds from
 * the transform. Awake restores the saved text, falling back to the current text, and each end of
 * edit stores the new value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{

    [RequireComponent(typeof(InputField))]
    public class RememberValueInputField : MonoBehaviour
    {
        private InputField inputField;
        private string uniqueName;

        private void Awake()
        {
            inputField = GetComponent<InputField>();
            uniqueName = SampleUtils.UniqueName(transform);

            inputField.text = PlayerPrefs.GetString(uniqueName, inputField.text);
            inputField.onEndEdit.AddListener(OnEndEdit);
        }

        private void OnEndEdit(string value)
        {
            PlayerPrefs.SetString(uniqueName, value);
        }
    }

}

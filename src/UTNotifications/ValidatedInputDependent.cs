/*
 * Makes the attached button clickable only while every listed ValidatedInputField is valid,
 * checking again each frame. If AllowWhenPushDisabled is set and Settings enables neither Firebase
 * nor Amazon push, the component turns itself off at Start and leaves the button alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{

    [RequireComponent(typeof(Button))]
    public class ValidatedInputDependent : MonoBehaviour
    {
        public bool AllowWhenPushDisabled;
        public ValidatedInputField[] ValidatedInputFields;

        private Button button;

        private void Start()
        {
            if (AllowWhenPushDisabled && !PushNotificationsEnabled())
            {
                // A disabled component gets no Update calls, so button is never assigned or
                // touched.
                enabled = false;
                return;
            }

            button = GetComponent<Button>();
        }

        private void Update()
        {
            var anyInvalid = false;
            foreach (var validatedInputField in ValidatedInputFields)
            {
                if (!validatedInputField.IsValid())
                {
                    anyInvalid = true;
                    // One invalid field is enough to block the button, so the remaining fields are
                    // skipped. An empty array leaves the button interactable.
                    break;
                }
            }
            button.interactable = !anyInvalid;
        }

        private bool PushNotificationsEnabled()
        {
            return Settings.Instance.PushNotificationsEnabledFirebase || Settings.Instance.PushNotificationsEnabledAmazon;
        }
    }

}

/*
 * Checks an input field's text against the RequiredPattern regex and shows a child object named
 * Incorrect while the check fails. Awake compiles the pattern and subscribes to text changes.
 * Start runs one check so the marker matches the starting text. Other components, such as
 * ValidatedInputDependent, poll IsValid.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace UTNotifications
{

    [RequireComponent(typeof(InputField))]
    public class ValidatedInputField : MonoBehaviour
    {
        public string RequiredPattern;

        private Regex regex;
        private InputField inputField;

        private GameObject incorrect;

        public bool IsValid()
        {
            // IsMatch succeeds on a match anywhere in the text unless the pattern is anchored. For
            // example, the pattern \d accepts "a1".
            return regex.IsMatch(inputField.text);
        }

        public string text
        {
            get { return inputField.text; }
            set { inputField.text = value; }
        }

        private void Awake()
        {
            regex = new Regex(RequiredPattern);
            inputField = GetComponent<InputField>();

            incorrect = transform.Find("Incorrect").gameObject;
            inputField.onValueChanged.AddListener(OnValueChanged);
        }

        private void Start()
        {
            OnValueChanged(inputField.text);
        }

        private void OnValueChanged(string value)
        {
            incorrect.SetActive(!IsValid());
        }
    }

}

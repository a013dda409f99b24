/*
 * Keeps the text color of a button's child label in step with whether the button can be clicked.
 * Each frame it switches between the label's starting color and DisabledColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{

    [RequireComponent(typeof(Button))]
    public class ButtonHelper : MonoBehaviour
    {
        public Color DisabledColor = new Color(0.462f, 0.482f, 0.494f);

        private Button button;
        private Text text;
        /// <summary>
        /// This starts as true, so the label keeps its starting color until the button first
        /// becomes non-interactable.
        /// </summary>
        private bool lastInteractable = true;
        private Color initialColor;

        private void Start()
        {
            button = GetComponent<Button>();
            text = transform.GetComponentInChildren<Text>();
            initialColor = text.color;
        }

        private void Update()
        {
            if (lastInteractable != button.interactable)
            {
                lastInteractable = button.interactable;
                text.color = lastInteractable ? initialColor : DisabledColor;
            }
        }
    }

}

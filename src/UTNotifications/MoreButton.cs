/*
 * Opens and closes a popup menu from the attached button. The first click creates PopupPrefab
 * under the parent canvas and adds one entry per MenuItems element through Popup.AddItem. The next
 * click destroys that popup. MenuItems must be filled before the click, for example by code that
 * gets this component through FindInstance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UTNotifications
{

    [RequireComponent(typeof(Button))]
    public class MoreButton : MonoBehaviour
    {
        public GameObject PopupPrefab;
        public PopupMenuItem[] MenuItems;

        public struct PopupMenuItem
        {
            public readonly string label;
            public readonly UnityAction action;

            public PopupMenuItem(string label, UnityAction action)
            {
                this.label = label;
                this.action = action;
            }
        }

        private GameObject popup;

        public static MoreButton FindInstance()
        {
            return FindObjectOfType<MoreButton>();
        }

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            // If a popup is already open, this click closes it. Clearing the field lets the
            // following click build a new popup.
            if (popup != null)
            {
                Destroy(popup);
                popup = null;
                return;
            }

            // With false passed here, the prefab keeps its local layout relative to the canvas
            // instead of keeping its world position.
            popup = Instantiate(PopupPrefab, GetComponentInParent<Canvas>().transform, false);
            var p = popup.GetComponent<Popup>();
            foreach (var item in MenuItems)
            {
                p.AddItem(item.label, item.action);
            }
        }
    }

}

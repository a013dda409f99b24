/*
 * Builds popup menu entries. Each AddItem call clones ItemPrefab under this object, writes the
 * label into its first child Text, and wires its first child Button to the action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UTNotifications
{

    public class Popup : MonoBehaviour
    {
        public GameObject ItemPrefab;

        public void AddItem(string label, UnityAction action)
        {
            var item = Instantiate(ItemPrefab, transform, false);
            item.GetComponentInChildren<Text>().text = label;
            item.GetComponentInChildren<Button>().onClick.AddListener(action);
        }
    }

}

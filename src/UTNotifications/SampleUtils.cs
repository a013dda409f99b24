using UnityEngine;

namespace UTNotifications
{

    public static class SampleUtils
    {
        /// <summary>
        /// The object's path from its root, names joined by '/', so that two controls of one name
        /// under different parents are told apart.
        /// </summary>
        public static string UniqueName(Transform transform)
        {
            string name = transform.gameObject.name;
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                name = t.gameObject.name + "/" + name;
            }
            return name;
        }
    }

}

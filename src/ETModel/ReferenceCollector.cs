/*
 * Get searches below this object's transform for the first descendant with the given name. It
 * returns either that GameObject or its component T, and null when no name matches.
 */
using UnityEngine;

namespace ETModel
{
    /// <summary>
    /// Hands out the objects of its own hierarchy by name: the GameObject itself, or its component
    /// T.
    /// </summary>
    public class ReferenceCollector : MonoBehaviour
    {
        public T Get<T>(string key) where T : class
        {
            GameObject go = Find(this.transform, key);
            if (go == null)
            {
                return null;
            }
            // GameObject is not a component, so GetComponent cannot return it; it is handed back
            // directly.
            if (typeof(T) == typeof(GameObject))
            {
                return go as T;
            }
            return go.GetComponent<T>();
        }

        /// <summary>
        /// Depth-first in child order, checking each child before its subtree, and never matching
        /// the root. For Root with children A (which holds X) and then X, the X under A is
        /// returned.
        /// </summary>
        private static GameObject Find(Transform parent, string key)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject.name == key)
                {
                    return child.gameObject;
                }
                GameObject go = Find(child, key);
                if (go != null)
                {
                    return go;
                }
            }
            return null;
        }
    }
}

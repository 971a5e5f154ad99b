/*
 * Clones a prefab with Object.Instantiate; the copy has no parent.
 */
using UnityEngine;

namespace ETModel
{
    public static class GameObjectHelper
    {
        public static GameObject Create(GameObject prefab)
        {
            return Object.Instantiate(prefab);
        }
    }
}

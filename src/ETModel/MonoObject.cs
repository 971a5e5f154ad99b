/*
 * Logs each Unity lifecycle callback of its GameObject with the object's name: awake, enable,
 * disable and destroy.
 */
using UnityEngine;

namespace ETModel
{
    public class MonoObject : MonoBehaviour
    {
        private void Awake()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~MonoObject Awake : " + this.gameObject.name);
        }

        private void OnEnable()
        {
            // Also logs the parent's name, so the object needs a parent whenever it is enabled.
            Debug.Log($"~~~~~~~~~~~~~~~~~~MonoObject OnEnable : { this.gameObject.name} { this.transform.parent.name}");
        }

        private void OnDisable()
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~MonoObject OnDisable : " + this.gameObject.name);
        }

        private void OnDestroy()
        {
            Debug.Log($"~~~~~~~~~~~~~~~~~~MonoObject OnDestroy : { this.gameObject.name}");
        }
    }
}

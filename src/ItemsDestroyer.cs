/*
 * Destroys any object whose collider enters its trigger, with no filter.
 */
using UnityEngine;

public class ItemsDestroyer : MonoBehaviour {

    void OnTriggerEnter(Collider obj)
    {
        Object.Destroy(obj.gameObject);
    }
}

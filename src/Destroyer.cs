/*
 * Destroys any game object tagged SpawnPoint that enters this trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SpawnPoint")) {
            Destroy(other.gameObject);
        }
    }
}

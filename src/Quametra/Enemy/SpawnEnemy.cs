/*
 * On start, spawns one randomly chosen prefab from enemys at this object's position with no
 * rotation.
 */
using UnityEngine;

namespace Quametra.Enemy
{
    public class SpawnEnemy : MonoBehaviour
    {
        public GameObject[] enemys;
        void Start()
        {
            // enemys must hold at least one prefab, since an empty array still produces index 0.
            Instantiate(enemys[Random.Range(0, enemys.Length)], transform.position, Quaternion.identity);
        }
    }
}

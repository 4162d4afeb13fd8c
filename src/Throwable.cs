/*
 * Holds the thrower and an enemy flag; ResetItem destroys the thrown object.
 */
using UnityEngine;

public class Throwable : MonoBehaviour
{
    public GameObject player;
    public bool is_enemy;

    public void ResetItem()
    {
        Destroy(gameObject);
    }
}

/*
 * Counts keys: touching a trigger tagged Key adds one and destroys that key, and GetKeys reports
 * the total.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    private int keys;

    public int GetKeys()
    {
        return keys;
    }

    public void AddKeys(int amount)
    {
        keys += amount;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Key"))
        {
            AddKeys(1);
            Destroy(other.gameObject);
        }
    }
}

using UnityEngine;

public class Sword : MonoBehaviour
{
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Enemy"))
        {
            // Each touch takes 1 HP from the enemy. The enemy must carry a Health component.
            Health enemy = other.GetComponent<Health>();
            enemy.ChangeHP(-1, 0);
        }
    }
}

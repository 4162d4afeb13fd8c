/*
 * Holds a projectile at its start point until the OldMan's EnemyHealth reports OldManMad, then
 * fires it toward the player's current position. Touching the player or a wall puts it back at the
 * start, stops it and sets canAttack. The next frame then aims and fires again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootProjectile : MonoBehaviour
{
    public GameObject player;
    public GameObject OldMan;
    public bool canAttack = true;
    Vector3 distance;
    Vector3 originalPosition;
    private Rigidbody rb;
    private float projectileSpeed = 3f;
    // Start is called before the first frame update
    void Start()
    {
        originalPosition = transform.position;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (OldMan.GetComponent<EnemyHealth>().OldManMad == true)
        {
            if (canAttack == true)
            {
                // Cleared before firing so only one shot is in flight until the trigger resets it.
                canAttack = false;
                distance = player.transform.position - transform.position;
                BeginFireAttacks(distance);
            }
        }
    }

    public void BeginFireAttacks(Vector3 dist)
    {
        // Normalizing makes the speed 3 whatever the distance to the player.
        rb.velocity = dist.normalized * projectileSpeed;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Wall")
        {
            transform.position = originalPosition;
            rb.velocity = new Vector3(0, 0, 0);
            canAttack = true;
        }
    }

    private IEnumerator attackTimer(Vector3 dist)
    {
        yield return new WaitForSeconds(2f);
        rb.velocity = dist;
    }
}

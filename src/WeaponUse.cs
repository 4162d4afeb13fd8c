/*
 * Each frame with no swing running, reads the Movement prev_dir as the facing. A new X press
 * starts Swing, which sets attacking, keeps a sword copy for swing_time seconds and then destroys
 * it. Z throws a boomerang copy along the facing at ReturnsTo.max_speed. X wins when both keys
 * arrive in the same frame, and a throw never sets attacking.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the player. X swings the sword and Z throws the boomerang, one unit ahead of the player.
/// </summary>
public class WeaponUse : MonoBehaviour
{
    public GameObject sword;
    public GameObject boomerang;
    public float swing_time;
    public bool attacking;

    void Update()
    {
        if (!attacking)
        {
            Vector2 facing = GetComponent<Movement>().prev_dir;
            if (Input.GetKeyDown(KeyCode.X))
            {
                StartCoroutine(Swing(facing));
            }
            else if (Input.GetKeyDown(KeyCode.Z))
            {
                GameObject thrown = Instantiate(boomerang, transform.position + facing, Quaternion.identity);
                thrown.GetComponent<Throwable>().player = gameObject;
                thrown.GetComponent<Rigidbody>().velocity = facing * thrown.GetComponent<ReturnsTo>().max_speed;
            }
        }
    }

    private IEnumerator Swing(Vector2 facing)
    {
        attacking = true;
        GameObject swung = Instantiate(sword, transform.position + facing, Quaternion.identity);
        // With swing_time 0.3 and 1/60 s steps, the copy lasts 18 frames.
        yield return new WaitForSeconds(swing_time);
        Destroy(swung);
        attacking = false;
    }
}

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalfosMovementNew : Movement
{
    public float movement_speed = 3;
    public string[] ignore_tags = {"Enemy","Player","rupee","Bomb", "Key","HeartPickUp"};
    Rigidbody rb;
    Vector3 buffered_pos;
    bool snapping;
   Directions current_direction;
    /// <summary>
    /// The order must match the numeric values of Directions, because indices are cast to and from
    /// it.
    /// </summary>
    List<Vector3> directions_vec = new List<Vector3>(){Vector3.up, Vector3.right, Vector3.down, Vector3.left};

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        buffered_pos = transform.position;
        snapping = false;
        current_direction = Directions.Down;

        StartCoroutine(StalfosAnim());
    }

    // Update is called once per frame
    void Update()
    {
        if(!snapping) {
            // Each cast reaches one step, so a non-ignored collider within the next unit counts as
            // a wall.
            RaycastHit[][] directioncast = {Physics.BoxCastAll(transform.position, GetComponent<BoxCollider>().size/2, directions_vec[0], Quaternion.identity, 1), Physics.BoxCastAll(transform.position, GetComponent<BoxCollider>().size/2, directions_vec[1], Quaternion.identity, 1), Physics.BoxCastAll(transform.position, GetComponent<BoxCollider>().size/2, directions_vec[2], Quaternion.identity, 1), Physics.BoxCastAll(transform.position, GetComponent<BoxCollider>().size/2, directions_vec[3], Quaternion.identity, 1)};
            // It turns with a 1 in 4 chance per step, or whenever its current way is blocked. If
            // all four directions are blocked, it stays where it is and looks again next step.
            if (UnityEngine.Random.Range(0, 4) == 0 || WallHit(directioncast[(int)current_direction])) {
                bool all_blocked = directioncast.All(WallHit);
                int num = UnityEngine.Random.Range(0, 4);
                while(WallHit(directioncast[num]) && !all_blocked) {
                    num = UnityEngine.Random.Range(0, 4);
                }
                // Each step moves exactly one unit, and a new target is set only after the last
                // one is reached.
                buffered_pos = all_blocked ? transform.position : transform.position + directions_vec[num];
                current_direction = (Directions)num;
                snapping = true;
            }
            else {
                buffered_pos = transform.position + directions_vec[(int)current_direction];
                snapping =true;
            }
        }
        transform.position = Vector3.MoveTowards(transform.position, buffered_pos, Time.deltaTime * movement_speed);
        if (transform.position == buffered_pos)
        {
            snapping = false;
        }
    }

    /// <summary>
    /// Any hit whose tag is not in ignore_tags blocks that direction.
    /// </summary>
    bool WallHit (RaycastHit[] hits) {
        foreach (RaycastHit hit in hits) {
            if(!ignore_tags.Contains(hit.transform.tag)) {
                return true;
            }
        }
        return false;
    }

    private IEnumerator StalfosAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(.15f);
            //Rotate(float x, float y, float z)
            transform.Rotate(0, 180, 0);
        }
    }
}

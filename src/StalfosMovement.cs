/*
 * Moves an enemy around on its own. On most frames GetInput keeps the same direction; on about one
 * frame in 100 it raycasts 0.6 units each way and picks a random clear side. On a change of
 * direction, Update stops the body and slides it with MoveTowards to buffered_pos before setting
 * velocity again. That target is a snapped grid point on a turn between axes, or the current spot
 * otherwise. A coroutine flips the object 180 degrees about Y every 0.15 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalfosMovement : Movement
{
    public float movement_speed = 4;
    public Directions direction = Directions.Down;
    private float horizontal_input = 1;
    private Rigidbody rb;
    private Vector3 buffered_pos;
    private bool snapping;
    private List<bool> blocked_directions = new List<bool>();
    private Vector2 current_direction;
    float vertical_input;
    bool wall;

    void Start()
    {
        // The slots are right, left, up and down. A ray hit within 0.6 units blocks that way.
        blocked_directions.Add(false);
        blocked_directions.Add(false);
        blocked_directions.Add(false);
        blocked_directions.Add(false);
        rb = GetComponent<Rigidbody>();
        buffered_pos = transform.position;
        // prev_dir starts as down while horizontal_input starts at 1, so the first frame's (1,0)
        // counts as a change and starts a snap.
        prev_pos = transform.position;
        prev_dir = Vector2.down;
        snapping = false;
        direction = Directions.Down;
        StartCoroutine(StalfosAnim());
    }

    // Update is called once per frame
    void Update()
    {
        // This local hides the direction field; GetInput still writes the field.
        Vector2 direction = GetInput();

        if (direction != Vector2.zero && direction != prev_dir && !snapping)
        {
            snapping = true;
            // Both components differ only on a turn between axes, for example (1,0) to (0,-1),
            // which snaps to the grid; a reversal from (1,0) to (-1,0) keeps y, so buffered_pos is
            // just the current spot.
            if (prev_dir.x != direction.x && prev_dir.y != direction.y)
            {
                buffered_pos = SnapToGrid();
            }
            else
            {
                buffered_pos = transform.position;
            }
            // Velocity is zeroed so physics does not carry the body while MoveTowards moves it.
            rb.velocity = Vector3.zero;
            prev_dir = direction;
        }
        if (snapping)
        {
            rb.velocity = Vector3.zero;
            transform.position = Vector3.MoveTowards(transform.position, buffered_pos, Time.deltaTime * movement_speed);
            // MoveTowards lands exactly on the target on the step that reaches it, so this
            // equality ends the snap.
            if (transform.position == buffered_pos)
            {
                snapping = false;
            }
        }
        else
        {
            rb.velocity = direction * movement_speed;
        }
    }

    private Vector2 GetInput()
    {
        // Range(1, 101) returns 1 to 100, so only 100 passes: on average one frame in 100 picks a
        // new way.
        if (UnityEngine.Random.Range(1, 101) >= 100)
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, new Vector3(1, 0, 0), out hit, .6f))
            {
                blocked_directions[0] = true;
            }
            RaycastHit hit1;
            if (Physics.Raycast(transform.position, new Vector3(-1, 0, 0), out hit1, .6f))
            {
                blocked_directions[1] = true;
            }
            RaycastHit hit2;
            // Spinning 180 degrees about Y leaves local up along world up, so the vertical rays
            // still point up and down.
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, 1, 0)), out hit2, .6f))
            {
                blocked_directions[2] = true;
            }
            RaycastHit hit3;
            if (Physics.Raycast(transform.position, transform.TransformDirection(new Vector3(0, -1, 0)), out hit3, .6f))
            {
                blocked_directions[3] = true;
            }
            // The int overload excludes 4, so num is 0 to 3, matching the four slots.
            int num = UnityEngine.Random.Range(0, 4);
            // If all four rays hit, no side is clear, so the first side drawn is taken.
            while (blocked_directions[num] && blocked_directions.Contains(false))
            {
                num = UnityEngine.Random.Range(0, 4);
            }
            if (num == 0)
            {
                horizontal_input = 1;
            }
            else if (num == 1)
            {
                horizontal_input = -1;
            }
            else if (num == 2)
            {
                // vertical_input keeps its value when num is 0 or 1, but the horizontal check
                // below clears it then.
                vertical_input = 1;
                horizontal_input = 0;
            }
            else if (num == 3)
            {
                vertical_input = -1;
                horizontal_input = 0;
            }
            // Cleared so the next check measures the walls afresh.
            blocked_directions[0] = false;
            blocked_directions[1] = false;
            blocked_directions[2] = false;
            blocked_directions[3] = false;
        }
        // Horizontal takes priority, which keeps only one axis non-zero in the returned vector.
        if (Mathf.Abs(horizontal_input) > 0)
        {
            vertical_input = 0;
        }
        // The enum field follows the sign of whichever axis is set, horizontal first.
        if (horizontal_input > 0)
        {
            direction = Directions.Right;
        }
        else if (horizontal_input < 0)
        {
            direction = Directions.Left;
        }
        else if (vertical_input > 0)
        {
            direction = Directions.Up;
        }
        else if (vertical_input < 0)
        {
            direction = Directions.Down;
        }
        return new Vector2(horizontal_input, vertical_input);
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

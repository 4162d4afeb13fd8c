/*
 * Sets the Rigidbody velocity every frame from the raw axes at movement_speed units per second,
 * one axis at a time. It keeps the last non-zero direction in prev_dir, which starts as down and
 * which WeaponUse uses as the facing.
 */
using UnityEngine;

public class ArrowKeyMovement : Movement
{
    public float movement_speed = 4;
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        prev_dir = Vector2.down;
    }

    void Update()
    {
        Vector2 direction = GetInput();
        // A perpendicular turn snaps to the grid first.
        if (direction != Vector2.zero)
        {
            // A reversal such as down to up keeps x equal, so only a right-angle turn snaps.
            if (prev_dir.x != direction.x && prev_dir.y != direction.y)
            {
                transform.position = SnapToGrid();
            }
            prev_dir = direction;
        }
        rb.velocity = direction * movement_speed;
    }

    private Vector2 GetInput()
    {
        float horizontal_input = Input.GetAxisRaw("Horizontal");
        float vertical_input = Input.GetAxisRaw("Vertical");
        // One axis at a time, horizontal first.
        if (Mathf.Abs(horizontal_input) > 0)
        {
            vertical_input = 0;
        }
        return new Vector2(horizontal_input, vertical_input);
    }
}

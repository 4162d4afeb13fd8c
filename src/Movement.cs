using UnityEngine;

public class Movement : MonoBehaviour
{
    public enum Directions { Up, Right, Down, Left }

    public Vector3 prev_pos;
    public Vector2 prev_dir;

    // Rounds x and y to the nearest half unit.
    public Vector3 SnapToGrid()
    {
        Vector3 pos = transform.position;
        return new Vector3(Mathf.Round(pos.x * 2) / 2, Mathf.Round(pos.y * 2) / 2, pos.z);
    }
}

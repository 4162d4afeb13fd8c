using UnityEngine;

/// <summary>
/// Sits on the main camera. Moves the camera one room and the player through the door.
/// </summary>
public class CameraTransition : MonoBehaviour
{
    public float room_width = 16;
    public float room_height = 11;
    public float door_step = 2;
    public Vector3 bow_room_offset;

    // The secret door ("special") and the bats' door ("special2") are both entered going left.
    public void TransitionRoom(string direction)
    {
        Vector3 way = Vector3.left;
        if (direction == "up")
        {
            way = Vector3.up;
        }
        else if (direction == "down")
        {
            way = Vector3.down;
        }
        else if (direction == "right")
        {
            way = Vector3.right;
        }
        Move(new Vector3(way.x * room_width, way.y * room_height, 0), way * door_step);
    }

    public void BowRoom()
    {
        Move(bow_room_offset, bow_room_offset);
    }

    public void ExitBow()
    {
        Move(bow_room_offset * -1, bow_room_offset * -1);
    }

    private void Move(Vector3 camera_move, Vector3 player_move)
    {
        transform.position += camera_move;
        GameObject.FindGameObjectWithTag("Player").transform.position += player_move;
    }
}

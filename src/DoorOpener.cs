/*
 * Unlocks doors that this object touches, spending one inventory key per door opened. Side doors
 * open straight away in OnCollisionEnter if the horizontal input points toward them. Top doors are
 * a left/right pair: their objects are stored on contact and cleared on exit, and Update opens
 * both together when up is held. The collision handlers use the axis values saved by Update, not a
 * fresh read.
 */
using UnityEngine;

public class DoorOpener : MonoBehaviour
{
    public Sprite openedLeftDoor;
    public Sprite openedRightDoor;
    public Sprite openedTopDoorR;
    public Sprite openedTopDoorL;

    public Inventory inventory;
    public AudioClip openDoorSound;

    private bool inContactTopDoorL;
    private bool inContactTopDoorR;

    private float horizontal_input;
    private float vertical_input;

    /// <summary>
    /// Set only when contact begins while a key is held. Update needs both halves set, so touching
    /// one half alone opens nothing.
    /// </summary>
    private GameObject topDoorLeft;
    private GameObject topDoorRight;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        vertical_input = Input.GetAxisRaw("Vertical");
        horizontal_input = Input.GetAxisRaw("Horizontal");
        // A key count of zero blocks opening, and so does a missing half of the pair.
        if (inventory.GetKeys() != 0 && topDoorLeft != null && topDoorRight != null)
        {
            if (vertical_input > 0)
            {
                SpriteRenderer spriteRendererRight = topDoorRight.GetComponent<SpriteRenderer>();
                SpriteRenderer spriteRendererLeft = topDoorLeft.GetComponent<SpriteRenderer>();
                spriteRendererRight.sprite = openedTopDoorR;
                spriteRendererLeft.sprite = openedTopDoorL;
                inventory.AddKeys(-1);
                // Clearing the locked tags stops a later contact from storing these doors again.
                topDoorRight.tag = "Untagged";
                topDoorLeft.tag = "Untagged";
                // Halves each collider's x size and moves its centre a quarter unit, right half
                // toward +x and left toward -x, so the opened pair keeps narrower blocking edges.
                topDoorRight.GetComponent<BoxCollider>().size = new Vector3(.5f, 1f, 1f);
                topDoorRight.GetComponent<BoxCollider>().center = new Vector3(.25f, 0f, 0f);
                topDoorLeft.GetComponent<BoxCollider>().size = new Vector3(.5f, 1f, 1f);
                topDoorLeft.GetComponent<BoxCollider>().center = new Vector3(-.25f, 0f, 0f);
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
                // Forgetting the pair stops the next frame from opening it again and spending
                // another key while up is still held.
                topDoorLeft = null;
                topDoorRight = null;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (inventory.GetKeys() != 0)
        {
            GameObject door = collision.gameObject;
            if (door.tag == "LockedTopDoorR")
            {
                topDoorRight = door;
            }
            if (door.tag == "LockedTopDoorL")
            {
                topDoorLeft = door;
            }
            if (door.tag == "LockedRightDoor" && horizontal_input > 0)
            {
                SpriteRenderer spriteRenderer = door.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = openedRightDoor;
                inventory.AddKeys(-1);
                // Retagging to "Wall" keeps this branch from firing again, and the trigger
                // collider no longer blocks movement.
                door.tag = "Wall";
                door.GetComponent<Collider>().isTrigger = true;
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            }
            if (door.tag == "LockedLeftDoor" && horizontal_input < 0)
            {
                SpriteRenderer spriteRenderer = door.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = openedLeftDoor;
                inventory.AddKeys(-1);
                door.tag = "Wall";
                door.GetComponent<Collider>().isTrigger = true;
                AudioSource.PlayClipAtPoint(openDoorSound, Camera.main.transform.position);
            }
        }

    }

    void OnCollisionExit(Collision collision)
    {
        // Leaving either half forgets it, so up must be pressed while both are still touched.
        if (collision.gameObject.tag == "LockedTopDoorR")
        {
            topDoorRight = null;
        }
        if (collision.gameObject.tag == "LockedTopDoorL")
        {
            topDoorLeft = null;
        }
    }

}

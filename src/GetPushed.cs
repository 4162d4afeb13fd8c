using UnityEngine;

/// <summary>
/// The push block. One push moves it a unit away from the player and opens the secret door.
/// </summary>
public class GetPushed : MonoBehaviour
{
    public bool alreadyPushed;
    public GameObject secretDoor;
    public Sprite openedSecretDoor;

    void OnCollisionEnter(Collision collision)
    {
        if (!alreadyPushed && collision.gameObject.CompareTag("Player"))
        {
            Vector3 push = transform.position - collision.gameObject.transform.position;
            // It moves along the axis it was pushed on.
            if (Mathf.Abs(push.x) > Mathf.Abs(push.y))
            {
                push = new Vector3(push.x, 0, 0);
            }
            else
            {
                push = new Vector3(0, push.y, 0);
            }
            transform.position += push.normalized;
            alreadyPushed = true;
            if (secretDoor != null)
            {
                secretDoor.GetComponent<SpriteRenderer>().sprite = openedSecretDoor;
                secretDoor.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}

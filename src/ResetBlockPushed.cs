/*
 * When the player enters this trigger, moves secretBlock back to where it was in Start and clears
 * its GetPushed alreadyPushed flag. It also shows secretDoor with the closed sprite and turns its
 * BoxCollider back on.
 */
using UnityEngine;

public class ResetBlockPushed : MonoBehaviour
{
    public GameObject secretBlock;
    public GameObject secretDoor;
    public Sprite closedSecretDoor;
    Vector3 startingPosition;

    void Start()
    {
        startingPosition = secretBlock.transform.position;
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            secretBlock.transform.position = startingPosition;
            secretBlock.GetComponent<GetPushed>().alreadyPushed = false;
            secretDoor.GetComponent<SpriteRenderer>().sprite = closedSecretDoor;
            secretDoor.GetComponent<BoxCollider>().enabled = true;
        }
    }
}

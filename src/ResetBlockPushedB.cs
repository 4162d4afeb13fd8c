/*
 * When the player enters this trigger, moves secretBlock back to where it was in Start and clears
 * its GetPushed alreadyPushed flag so it can be pushed again.
 */
using UnityEngine;

public class ResetBlockPushedB : MonoBehaviour
{
    public GameObject secretBlock;
    Vector3 startingPosition;

    void Start()
    {
        startingPosition = secretBlock.transform.position;
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            secretBlock.transform.position = startingPosition;
            secretBlock.GetComponent<GetPushed>().alreadyPushed = false;
        }
    }
}

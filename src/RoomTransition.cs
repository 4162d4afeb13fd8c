/*
 * Runs on the player and maps the tag of each door trigger it enters to a CameraTransition call on
 * the MainCamera-tagged object. The left door named OldManDoor also types the old man's line one
 * letter at a time while the player is held still. The SpecialDoor hides that text and returns
 * secretBlock to its Start position. It then shows the secret door open for 1.5 seconds before
 * closeSecretDoor closes it and enables its collider. SpecialDoorBats sends the camera to special2
 * the first time and left every time after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoomTransition : MonoBehaviour
{
  public Text DisplaySpeech;
  public AudioClip TextSound;
  public GameObject secretDoor;
  public GameObject secretBlock;
  public Sprite openedSecretDoor;
  public Sprite closedSecretDoor;
  public AudioClip openedDoorSound;
  string OldManSpeech;

  private GameObject mainCamera;
  Vector3 oldPosition;

  /// <summary>
  /// Starts false; nothing in this class sets it back, so the special2 route is used once.
  /// </summary>
  bool SpecialDoorForLockingAlreadyUsed;
  private Rigidbody rb;

  // Start is called before the first frame update
  void Start()
  {
    rb = GetComponent<Rigidbody>();
    mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    oldPosition = secretBlock.transform.position;
    OldManSpeech = "Try to kill me for a surprise!";
  }

  private void OnTriggerEnter(Collider other)
  {
    // An else-if chain, so only the first matching tag acts.
    if (other.gameObject.CompareTag("UpDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().TransitionRoom("up");

    }
    else if (other.gameObject.CompareTag("DownDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().TransitionRoom("down");
    }
    else if (other.gameObject.CompareTag("RightDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().TransitionRoom("right");
    }
    else if (other.gameObject.CompareTag("LeftDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().TransitionRoom("left");
      if (other.gameObject.name == "OldManDoor")
        {
            DisplaySpeech.enabled = true;
            StartCoroutine(OldManSpeechTypeWriter());
        }
    }
    else if (other.gameObject.CompareTag("SpecialDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().TransitionRoom("special");
      DisplaySpeech.text = "";
      DisplaySpeech.enabled = false;
      revertSecretBlock();
      StartCoroutine(OpenSecretDoorBriefly());
    }
    else if (other.gameObject.CompareTag("SpecialDoorBats"))
    {
      if (SpecialDoorForLockingAlreadyUsed == true)
      {
        mainCamera.GetComponent<CameraTransition>().TransitionRoom("left");
      }
      else
      {
        SpecialDoorForLockingAlreadyUsed = true;
        mainCamera.GetComponent<CameraTransition>().TransitionRoom("special2");
      }
    }
    else if (other.gameObject.CompareTag("BowDoor"))
    {
      mainCamera.GetComponent<CameraTransition>().BowRoom();
    }
    else if (other.gameObject.CompareTag("BowExit"))
    {
      mainCamera.GetComponent<CameraTransition>().ExitBow();
    }
  }

  public void revertSecretBlock()
  {
    secretBlock.transform.position = oldPosition;
  }

  public void closeSecretDoor()
  {
    SpriteRenderer curSpriteRenderer = secretDoor.GetComponent<SpriteRenderer>();
    curSpriteRenderer.sprite = closedSecretDoor;
    // Setting the tag through the renderer retags the secretDoor GameObject itself.
    curSpriteRenderer.tag = "LockedRightDoor";
    secretDoor.GetComponent<BoxCollider>().enabled = true;
    AudioSource.PlayClipAtPoint(openedDoorSound, Camera.main.transform.position);
  }

  private IEnumerator OpenSecretDoorBriefly()
  {
    // The tiny wait puts the open sprite on a later frame than the transition call.
    yield return new WaitForSeconds(.001f);
    secretDoor.GetComponent<SpriteRenderer>().sprite = openedSecretDoor;
    yield return new WaitForSeconds(1.5f);

    closeSecretDoor();
  }

  private IEnumerator OldManSpeechTypeWriter()
  {
    yield return new WaitForSeconds(1.5f);
    // Turns off animation input and makes the body kinematic for the speech; both are restored
    // after the last letter.
    GetComponent<InputToAnimator>().enabled = false;
    rb.isKinematic = true;
    string Speech = "";
    // Each letter adds 0.1 seconds, so the 30-character line takes about 3 seconds; after three
    // letters the text reads "Try".
    foreach (char Letter in OldManSpeech)
    {
      Speech += Letter;
      DisplaySpeech.text = Speech;
      AudioSource.PlayClipAtPoint(TextSound, Camera.main.transform.position);
      yield return new WaitForSeconds(.1f);
    }
    GetComponent<InputToAnimator>().enabled = true;
    rb.isKinematic = false;
  }
}

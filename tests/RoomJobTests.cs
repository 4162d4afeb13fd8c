/*
 * Checks moves between rooms, the old man's typed speech, and the push block that opens a secret
 * door along with the triggers that put it back. Rooms lie on a grid: the camera steps 11 units
 * per room vertically and 16 horizontally, always at z = −10. Enter drops a door trigger on the
 * player for one frame, and the tests read where the camera and player end up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomJobTests : SceneTest
{
    // A door trigger laid where the player stands, run for a frame, then taken away.
    static void Enter(GameObject player, string tag)
    {
        Vector3 at = player.transform.position;
        GameObject door = Program.Box(tag, tag, at.x, at.y, true);
        // One frame lets the trigger act. Disabling the box afterwards keeps it out of later runs.
        Run(1f / 60);
        door.SetActive(false);
    }

    [Fact]
    public void RoomTransitions()
    {
        GameObject player = Program.Player(0, 0);
        Transform camera = Camera.main.transform;
        Enter(player, "UpDoor");
        Assert.Equal(new Vector3(0, 11, -10), camera.position);
        Assert.Equal(new Vector3(0, 2, 0), player.transform.position);
        Enter(player, "RightDoor");
        Enter(player, "DownDoor");
        Assert.Equal(new Vector3(16, 0, -10), camera.position);
        Assert.Equal(new Vector3(2, 0, 0), player.transform.position);
        Enter(player, "LeftDoor");
        // From (16, 0), LeftDoor brings the camera back to x = 0, and each SpecialDoorBats moves
        // it a further 16 left, ending at −32. BowDoor then lifts camera and player by 22, two
        // room heights, and BowExit undoes that.
        Enter(player, "SpecialDoorBats");
        Enter(player, "SpecialDoorBats");
        Assert.Equal(new Vector3(-32, 0, -10), camera.position);
        Assert.Equal(new Vector3(-4, 0, 0), player.transform.position);
        Enter(player, "BowDoor");
        Assert.Equal(new Vector3(-32, 22, -10), camera.position);
        Assert.Equal(new Vector3(-4, 22, 0), player.transform.position);
        Enter(player, "BowExit");
        Assert.Equal(new Vector3(-32, 0, -10), camera.position);
        Assert.Equal(new Vector3(-4, 0, 0), player.transform.position);
    }

    [Fact]
    public void OldMansSpeech()
    {
        GameObject player = Program.Player(0, 0);
        Text speech = player.GetComponent<RoomTransition>().DisplaySpeech;
        // OldManDoor is tagged LeftDoor, so entering it moves the camera one room left, to x =
        // −16.
        Program.Box("OldManDoor", "LeftDoor", 0, 0, true);
        // After 87 frames (87 − .5 = 86.5) the speech box is shown but still empty. Six frames
        // later it holds the first letter, and player input stays off, with the body kinematic,
        // until the full line is typed about three seconds on.
        Run(1.45f);
        Assert.Equal(new Vector3(-16, 0, -10), Camera.main.transform.position);
        Assert.True(speech.enabled);
        Assert.Null(speech.text);
        Run(.1f);
        Assert.Equal("T", speech.text);
        Assert.False(player.GetComponent<InputToAnimator>().enabled);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Run(3.1f);
        Assert.Equal("Try to kill me for a surprise!", speech.text);
        Assert.True(player.GetComponent<InputToAnimator>().enabled);
        Assert.False(player.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void PushBlockAndSecretDoor()
    {
        GameObject player = Program.Player(-2, 2);
        RoomTransition rooms = player.GetComponent<RoomTransition>();
        GameObject block = rooms.secretBlock, door = rooms.secretDoor;
        // Walking left from (−2, 2) pushes the block one unit, from x = −4 to −5. That opens the
        // secret door and disables its collider. Pushing again leaves the block at −5 because
        // alreadyPushed is set.
        Run(.5f, -1);
        Assert.Equal(new Vector3(-5, 2, 0), block.transform.position);
        Assert.True(block.GetComponent<GetPushed>().alreadyPushed);
        Assert.Equal(rooms.openedSecretDoor, door.GetComponent<SpriteRenderer>().sprite);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Run(.5f, -1);
        Assert.Equal(new Vector3(-5, 2, 0), block.transform.position);

        // Entering SpecialDoor moves the camera to x = −16, hides the speech box with empty text,
        // and returns the block to (−4, 2). The door stays open for now and closes about 1.5
        // seconds later, tagged LockedRightDoor with its collider on again.
        Enter(player, "SpecialDoor");
        Run(.1f);
        Assert.Equal(new Vector3(-16, 0, -10), Camera.main.transform.position);
        Assert.False(rooms.DisplaySpeech.enabled);
        Assert.Equal("", rooms.DisplaySpeech.text);
        Assert.Equal(new Vector3(-4, 2, 0), block.transform.position);
        Assert.Equal(rooms.openedSecretDoor, door.GetComponent<SpriteRenderer>().sprite);
        Run(1.5f);
        Assert.Equal(rooms.closedSecretDoor, door.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("LockedRightDoor", door.tag);
        Assert.True(door.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ResetTriggersPutThePushedBlockBack()
    {
        GameObject player = Program.Player(-4, 0);
        RoomTransition rooms = player.GetComponent<RoomTransition>();
        GameObject block = rooms.secretBlock, door = rooms.secretDoor;
        // The reset triggers are placed far away, at x = 20 and 30, and are moved onto the player
        // only when the test wants them to act.
        ResetBlockPushed reset = Program.Box("Reset", "Untagged", 20, 0, true).AddComponent<ResetBlockPushed>();
        reset.secretBlock = block;
        reset.secretDoor = door;
        reset.closedSecretDoor = rooms.closedSecretDoor;
        ResetBlockPushedB resetB = Program.Box("ResetB", "Untagged", 30, 0, true).AddComponent<ResetBlockPushedB>();
        resetB.secretBlock = block;
        // Walking up pushes the block from (−4, 2) to (−4, 3).
        Run(.3f, 0, 1);
        Assert.Equal(new Vector3(-4, 3, 0), block.transform.position);
        Run(.5f, 0, -1);
        // Dropping ResetBlockPushed on the player returns the block, clears alreadyPushed, and
        // closes the door with its collider re-enabled.
        reset.transform.position = player.transform.position;
        Run(.1f);
        Assert.Equal(new Vector3(-4, 2, 0), block.transform.position);
        Assert.False(block.GetComponent<GetPushed>().alreadyPushed);
        Assert.Equal(rooms.closedSecretDoor, door.GetComponent<SpriteRenderer>().sprite);
        Assert.True(door.GetComponent<BoxCollider>().enabled);

        // With the first trigger off, the block is pushed up again. ResetBlockPushedB then returns
        // it and clears alreadyPushed; the door is not checked here.
        reset.gameObject.SetActive(false);
        Run(.5f, 0, 1);
        Assert.Equal(new Vector3(-4, 3, 0), block.transform.position);
        Run(.6f, 0, -1);
        resetB.transform.position = player.transform.position;
        Run(.1f);
        Assert.Equal(new Vector3(-4, 2, 0), block.transform.position);
        Assert.False(block.GetComponent<GetPushed>().alreadyPushed);
    }
}

/*
 * Checks doors, keys, damage, death and healing for the player. Scenes come from the Program
 * helpers, and the inherited Run holds its extra horizontal and vertical arguments as the input
 * axes for every frame of that run. Doors are boxes tagged by kind; the tests walk the player into
 * them and then read the sprite, tag and collider changes that opening leaves behind, along with
 * the Inventory key count. The health tests read PlayerHealth's HP, its heart images, and the
 * scene index recorded by SceneManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerJobTests : SceneTest
{
    [Fact]
    public void SideDoors()
    {
        GameObject player = Program.Player(0, 0);
        Program.Box("Key", "Key", 2, 0, true);
        GameObject door = Program.Box("LockedRightDoor", "LockedRightDoor", 4, 0);
        // Holding right for 90 frames takes the player over the key at x = 2 and into the door at
        // x = 4. The key is spent, and the door becomes a trigger tagged Wall with the opened
        // sprite.
        Run(1.5f, 1);
        Assert.Equal(player.GetComponent<DoorOpener>().openedRightDoor, door.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(GameObject.FindGameObjectWithTag("Key"));
        Assert.Equal(0, player.GetComponent<Inventory>().GetKeys());
        Assert.Equal("Wall", door.tag);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(1, player.GetComponent<Animator>().GetFloat("horizontal_input"));
    }

    [Fact]
    public void SideDoorsOpenOnlyWithAKeyAndWalkingIntoThem()
    {
        GameObject player = Program.Player(0, 0);
        Program.Box("Key", "Key", 0, 0, true);
        GameObject wrongWay = Program.Box("LockedRightDoor", "LockedRightDoor", -2, 0);
        GameObject opened = Program.Box("LockedLeftDoor", "LockedLeftDoor", -4, 0);
        GameObject noKey = Program.Box("LockedLeftDoor", "LockedLeftDoor", -6, 0);
        // Walking left with one key, the right-facing door at x = −2 must keep its tag. The left
        // door at x = −4 takes the key. No key is left for the door at x = −6, so it stays locked
        // and solid.
        Run(2, -1);
        Assert.Equal("LockedRightDoor", wrongWay.tag);
        Assert.Equal(player.GetComponent<DoorOpener>().openedLeftDoor, opened.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("LockedLeftDoor", noKey.tag);
        Assert.False(noKey.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal(0, player.GetComponent<Inventory>().GetKeys());
    }

    [Fact]
    public void TopDoubleDoor()
    {
        GameObject player = Program.Player(0, 0);
        // Two keys are picked up, but the two top halves open together for a single key, leaving
        // 1.
        Program.Box("Key", "Key", 0, 0, true);
        Program.Box("Key", "Key", 0, 0, true);
        GameObject left = Program.Box("LockedTopDoorL", "LockedTopDoorL", -.5f, 1.5f);
        GameObject right = Program.Box("LockedTopDoorR", "LockedTopDoorR", .5f, 1.5f);
        Run(.5f, 0, 1);
        DoorOpener doors = player.GetComponent<DoorOpener>();
        Assert.Equal(doors.openedTopDoorL, left.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(doors.openedTopDoorR, right.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Untagged", left.tag);
        Assert.Equal("Untagged", right.tag);
        // Each half's collider shrinks to .5 wide and shifts to its outer side: center x −.25 for
        // the left half and .25 for the right.
        Assert.Equal(new Vector3(.5f, 1, 1), left.GetComponent<BoxCollider>().size);
        Assert.Equal(-.25f, left.GetComponent<BoxCollider>().center.x);
        Assert.Equal(.25f, right.GetComponent<BoxCollider>().center.x);
        Assert.Equal(1, player.GetComponent<Inventory>().GetKeys());
    }

    [Fact]
    public void TopDoubleDoorForgetsAHalfThePlayerLeft()
    {
        GameObject player = Program.Player(2, 1.5f);
        Program.Box("Key", "Key", 2, 1.5f, true);
        GameObject left = Program.Box("LockedTopDoorL", "LockedTopDoorL", -.5f, 1.5f);
        Program.Box("LockedTopDoorR", "LockedTopDoorR", .5f, 1.5f);
        // With one key, the player walks left for 45 frames and then up for 6. The left half must
        // still be locked and the key unspent.
        Run(.75f, -1);
        Run(.1f, 0, 1);
        Assert.Equal("LockedTopDoorL", left.tag);
        Assert.Equal(1, player.GetComponent<Inventory>().GetKeys());
    }

    [Fact]
    public void DamageAndHearts()
    {
        PlayerHealth health = Program.Player(0, 0).GetComponent<PlayerHealth>();
        Program.Box("Stalfos", "Enemy", 2, 0);
        Program.Box("Fire", "Projectile", 4, 0, true);
        Program.Box("Fire", "Projectile", 14, 0, true);
        // After a second of walking right, HP is 5. At two HP per heart that shows as full, full,
        // half. With max HP 6, three of the six heart images are enabled. Three seconds later HP
        // is 4.
        Run(1, 1);
        Assert.Equal(5, health.currentHP);
        Assert.Equal(new[] { health.FullHeart, health.FullHeart, health.HalfHeart }, health.hearts.Take(3).Select(h => h.sprite));
        Assert.Equal(new[] { true, true, true, false, false, false }, health.hearts.Select(h => h.enabled));
        Run(3, 1);
        Assert.Equal(4, health.currentHP);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public void Death(bool isCustom, int scene)
    {
        GameObject player = Program.Player(0, 0);
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        health.maxHP = 1;
        health.isCustom = isCustom;
        Program.Box("Stalfos", "Enemy", 1.5f, 0);
        // With maxHP 1, touching the enemy at x = 1.5 kills the player at once, yet the scene
        // index must still be 0. Three seconds later scene 1 loads, or scene 2 when isCustom is
        // set.
        Run(.5f, 1);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.False(player.GetComponent<InputToAnimator>().enabled);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        Assert.False(player.GetComponent<BoxCollider>().enabled);
        Assert.Equal(health.deadColor, player.GetComponent<SpriteRenderer>().color);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run(3);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void GodMode()
    {
        PlayerHealth health = Program.Player(0, 0).GetComponent<PlayerHealth>();
        Program.Box("Stalfos", "Enemy", 2, 0);
        // Pressing 1 before the run sets both HP and max HP to 12. They stay there after a second
        // of walking toward the Stalfos.
        Input.PressKey(KeyCode.Alpha1);
        Run(1, 1);
        Assert.Equal(12, health.currentHP);
        Assert.Equal(12, health.maxHP);
    }

    [Fact]
    public void HealingAndHeartContainers()
    {
        PlayerHealth health = Program.Player(0, 0).GetComponent<PlayerHealth>();
        Run(.1f);
        // Taking 3 from 6 leaves 3. ChangeHP(2, 2) then adds 2 HP and, by the asserted numbers, 2
        // max HP, giving 5 of 8 HP and four enabled hearts.
        health.ChangeHP(-3, 0);
        health.ChangeHP(2, 2);
        Run(.1f);
        Assert.Equal(5, health.currentHP);
        Assert.Equal(8, health.maxHP);
        Assert.Equal(new[] { true, true, true, true, false, false }, health.hearts.Select(h => h.enabled));
    }
}

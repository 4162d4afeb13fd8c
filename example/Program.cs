/*
 * Builds one walled room of boxes and a player wired by Player, then runs the simulation on
 * standard input. Each line either sets the Horizontal and Vertical axes or queues one key press.
 * It then advances Engine.Step by a sixtieth of a second per frame and prints the player's
 * position, HP, keys, the camera position and any visible speech. The player is made before the
 * fire shooter, which is handed a reference to it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: lays out one small scene as the Unity editor would, then runs it on typed lines.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Player also creates the main camera, so Camera.main in the status line depends on this
        // call.
        GameObject player = Player(-2, -2);
        // The four walls enclose a 16 by 11 area, matching CameraTransition's room_width and
        // room_height; this top wall spans x -8..8 and y 4.5..5.5.
        Wall(0, 5, 16, 1);
        Wall(0, -5, 16, 1);
        Wall(-7.5f, 0, 1, 11);
        Wall(7.5f, 0, 1, 11);
        // Trigger doors and the key send OnTriggerEnter to the player's scripts. The locked right
        // door is solid, so touching it sends collision messages instead.
        Box("UpDoor", "UpDoor", 0, 4.5f, true);
        Box("OldManDoor", "LeftDoor", -7, -2, true);
        Box("Key", "Key", 0, -2, true);
        Box("LockedRightDoor", "LockedRightDoor", 7, -2);
        GameObject stalfos = Box("Stalfos", "Enemy", 4, 2);
        // IsFreezable reads this Rigidbody, and the engine moves only objects that have one.
        stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<StalfosMovementNew>();
        // Two points of damage destroy it, since EnemyHealth destroys at zero HP or below.
        stalfos.AddComponent<EnemyHealth>().currentHP = 2;
        stalfos.AddComponent<IsFreezable>();
        GameObject oldMan = Box("OldMan", "Enemy", 0, 3);
        // With no Rigidbody, it gets contact messages only from objects that have one, and any
        // damage sets OldManMad.
        oldMan.AddComponent<EnemyHealth>().currentHP = 99;
        GameObject fire = Box("Fire", "Projectile", 0, 2, true);
        fire.AddComponent<Rigidbody>();
        ShootProjectile shooter = fire.AddComponent<ShootProjectile>();
        shooter.player = player;
        shooter.OldMan = oldMan;

        string line;
        // Runs until standard input ends; each line is one command with an optional frame count.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing or non-numeric count means one frame: "left 10" steps ten times, "left
            // ten" once. A count of zero or below prints the state without stepping.
            int frames = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
            float horizontal = 0, vertical = 0;
            // A blank line maps to the empty string and falls through to the unknown-line message.
            switch (words.Length > 0 ? words[0] : "")
            {
                case "up": vertical = 1; break;
                case "down": vertical = -1; break;
                case "left": horizontal = -1; break;
                case "right": horizontal = 1; break;
                // The press counts only during the next Step, so "x 20" swings once and then
                // idles. The axes stay zero, so the player stops.
                case "x": Input.PressKey(KeyCode.X); break;
                case "z": Input.PressKey(KeyCode.Z); break;
                case "1": Input.PressKey(KeyCode.Alpha1); break;
                case "wait": break;
                default:
                    Console.WriteLine("unknown line: " + line + " (up, down, left, right, x, z, 1, wait)");
                    // Skips both stepping and the status line.
                    continue;
            }
            // The axes are set on every command, but the engine applies velocity before Update, so
            // each command's first frame still uses the previous velocity. From rest at x -2,
            // "right 30" moves for 29 frames of 4/60 and ends near x -0.07.
            Input.SetAxisRaw("Horizontal", horizontal);
            Input.SetAxisRaw("Vertical", vertical);
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(1f / 60);
            }
            // Components are looked up again on every line; the speech is printed only while it is
            // enabled and its text is non-empty.
            PlayerHealth health = player.GetComponent<PlayerHealth>();
            Text speech = player.GetComponent<RoomTransition>().DisplaySpeech;
            Console.WriteLine("player " + Show(player.transform.position) + " hp " + health.currentHP + "/" + health.maxHP
                + " keys " + player.GetComponent<Inventory>().GetKeys() + " camera " + Show(Camera.main.transform.position)
                + (speech.enabled && speech.text != "" ? " speech \"" + speech.text + "\"" : ""));
        }
    }

    /// <summary>
    /// The player with all its scripts, and what they are wired to: the main camera, the hearts, the speech
    /// Text, the push block with its secret door, and the sword and boomerang prefabs.
    /// </summary>
    public static GameObject Player(float x, float y)
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // This is two room heights (2 × 11) up; BowRoom and ExitBow shift both the camera and the
        // player by exactly this vector and back.
        camera.AddComponent<CameraTransition>().bow_room_offset = new Vector3(0, 22, 0);
        Image[] hearts = new Image[6];
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = new GameObject("Heart").AddComponent<Image>();
        }
        Text speech = new GameObject("Speech").AddComponent<Text>();
        // Hidden at start, so the status line prints no speech until something enables it.
        speech.enabled = false;
        // Tagged Wall and solid until GetPushed swaps its sprite and disables its collider.
        GameObject secretDoor = Box("SecretDoor", "Wall", -7, 2);
        // Has no Rigidbody, so it moves only through GetPushed, which reacts once to a solid
        // collision with the player.
        GameObject block = Box("PushBlock", "Untagged", -4, 2);
        GetPushed pushed = block.AddComponent<GetPushed>();
        pushed.secretDoor = secretDoor;
        pushed.openedSecretDoor = new Sprite { name = "openedSecretDoor" };

        GameObject sword = Box("Sword", "Weapon", 0, 0, true);
        // Kinematic, so the engine never moves it, yet it still counts as a Rigidbody for contact
        // messages.
        sword.AddComponent<Rigidbody>().isKinematic = true;
        sword.AddComponent<Sword>();
        // Inactive templates get no updates or contacts. Instantiate builds new, active objects
        // from them and copies their components.
        sword.SetActive(false);
        GameObject boomerang = Box("Boomerang", "Weapon", 0, 0, true);
        // Half a unit square, smaller than every other box.
        boomerang.GetComponent<BoxCollider>().size = new Vector3(.5f, .5f, 1);
        boomerang.AddComponent<Rigidbody>();
        boomerang.AddComponent<Throwable>();
        // WeaponUse reads ReturnsTo.max_speed from the thrown copy as its speed.
        boomerang.AddComponent<ReturnsTo>();
        boomerang.SetActive(false);

        // The only object tagged Player, which CameraTransition finds by tag; it is created after
        // the camera and the weapon templates.
        GameObject player = Box("Player", "Player", x, y);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.hearts = hearts;
        health.FullHeart = new Sprite { name = "FullHeart" };
        health.HalfHeart = new Sprite { name = "HalfHeart" };
        health.EmptyHeart = new Sprite { name = "EmptyHeart" };
        health.flashingColor = new Color { r = 1, a = 1 };
        health.regularColor = new Color { r = 1, g = 1, b = 1, a = 1 };
        // Opaque red, opaque white and opaque black.
        health.deadColor = new Color { a = 1 };
        DoorOpener doors = player.AddComponent<DoorOpener>();
        // The same Inventory the status line reads the key count from.
        doors.inventory = player.AddComponent<Inventory>();
        doors.openedLeftDoor = new Sprite { name = "openedLeftDoor" };
        doors.openedRightDoor = new Sprite { name = "openedRightDoor" };
        doors.openedTopDoorL = new Sprite { name = "openedTopDoorL" };
        doors.openedTopDoorR = new Sprite { name = "openedTopDoorR" };
        RoomTransition rooms = player.AddComponent<RoomTransition>();
        rooms.DisplaySpeech = speech;
        rooms.secretDoor = secretDoor;
        rooms.secretBlock = block;
        rooms.openedSecretDoor = pushed.openedSecretDoor;
        // Captured before any push can happen, so it is the door's original placeholder sprite.
        rooms.closedSecretDoor = secretDoor.GetComponent<SpriteRenderer>().sprite;
        // The player's Movement; its prev_dir is the facing that WeaponUse reads.
        player.AddComponent<ArrowKeyMovement>();
        player.AddComponent<InputToAnimator>();
        WeaponUse weapons = player.AddComponent<WeaponUse>();
        weapons.sword = sword;
        weapons.boomerang = boomerang;
        // At 1/60 s per frame, 0.3 s keeps each sword copy for 18 frames.
        weapons.swing_time = .3f;
        return player;
    }

    /// <summary>
    /// An object with a placeholder sprite and a box collider of one unit.
    /// </summary>
    public static GameObject Box(string name, string tag, float x, float y, bool trigger = false)
    {
        GameObject box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        // BoxCollider starts at size one, so every box is a unit square until resized.
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }

    public static GameObject Wall(float x, float y, float width, float height)
    {
        // Stretches the unit box; for example, Wall(-7.5, 0, 1, 11) covers x -8..-7 and y
        // -5.5..5.5.
        GameObject wall = Box("Wall", "Wall", x, y);
        wall.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return wall;
    }

    private static string Show(Vector3 position)
    {
        // "0.##" keeps at most two decimals and drops trailing zeros: 2 prints as 2, and -0.0667
        // as -0.07.
        return "(" + position.x.ToString("0.##") + ", " + position.y.ToString("0.##") + ")";
    }
}

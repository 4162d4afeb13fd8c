/*
 * Checks enemy movement: a ram trap that charges when the player is in line with it and then goes
 * back, and two Stalfos walkers that choose directions at random and stop at walls.
 * Random.InitState fixes the seed, so each test sees the same choices. Some runs are wrapped in
 * Task.Run with a five-second Wait, so a movement loop that never ends fails the test instead of
 * hanging it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class EnemyJobTests : SceneTest
{
    // A room walled on all four sides, nine units square inside.
    static void Room()
    {
        // Walls are centred five units out and one unit thick, leaving inner faces at ±4.5.
        Program.Wall(0, 5, 11, 1);
        Program.Wall(0, -5, 11, 1);
        Program.Wall(5, 0, 1, 11);
        Program.Wall(-5, 0, 1, 11);
    }

    static GameObject Ram(float x, float y)
    {
        GameObject ram = Program.Box("Ram", "Enemy", x, y);
        ram.AddComponent<Rigidbody>();
        ram.AddComponent<RamIntoTarget>();
        return ram;
    }

    [Fact]
    public void RamTrap()
    {
        Room();
        Program.Player(0, 3);
        GameObject ram = Ram(0, -4);
        // Run(31f / 60) steps 31 frames. The ram, starting at y = −4, must be at −1.5 by then. It
        // comes back at 2.5 units a second: −2.75 after 30 more frames and −4 after 60.
        Run(31f / 60);
        Assert.Equal(-1.5f, ram.transform.position.y, 3);
        Run(.5f);
        Assert.Equal(-2.75f, ram.transform.position.y, 3);
        Run(.5f);
        Assert.Equal(-4, ram.transform.position.y, 3);
        // Two more frames with the player still in line, and the ram is moving up again.
        Run(2f / 60);
        Assert.True(ram.transform.position.y > -4);
    }

    [Fact]
    public void RamTrapRamsFiveUnitsSidewaysOnlyWithNothingBetween()
    {
        Room();
        // The player at x = 3 and the ram at x = −4 share a row, but a one-unit wall at the origin
        // sits between them, so for the first second the ram must not move.
        Program.Player(3, 0);
        GameObject wall = Program.Wall(0, 0, 1, 1);
        GameObject ram = Ram(-4, 0);
        Run(1);
        Assert.Equal(new Vector3(-4, 0, 0), ram.transform.position);
        wall.SetActive(false);
        // With the wall hidden, 61 frames later the ram is at x = 1. That is five units from its
        // start, not at the player. Two seconds after that it is back at −4.
        Run(61f / 60);
        Assert.Equal(1, ram.transform.position.x, 3);
        Run(2);
        Assert.Equal(-4, ram.transform.position.x, 3);
    }

    [Fact]
    public void Stalfos()
    {
        Room();
        Random.InitState(3);
        GameObject stalfos = Program.Box("Stalfos", "Enemy", .3f, 0);
        Rigidbody body = stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<StalfosMovement>();
        // Run(.05f) is 3 frames (3 − .5 = 2.5). The Stalfos has already moved from x = .3 to .5.
        Run(.05f);
        Assert.Equal(new Vector3(.5f, 0, 0), stalfos.transform.position);
        // Nine frames later it moves at 4 units a second along +x. The expected x is .5 plus eight
        // frames at 4/60 each. Its local right axis points to −x, and nine frames after that it
        // points to +x again.
        Run(.15f);
        Assert.Equal(new Vector3(4, 0, 0), body.velocity);
        Assert.Equal(.5f + 8 * 4 / 60f, stalfos.transform.position.x, 3);
        Assert.True(stalfos.transform.TransformDirection(Vector3.right).x < 0);
        Run(.15f);
        Assert.True(stalfos.transform.TransformDirection(Vector3.right).x > 0);
    }

    [Fact]
    public void StalfosTurnsOnlyWhereItsRaysFindItOpen()
    {
        Random.InitState(1);
        // Walls right of and below the origin leave only the up and left sides open.
        Program.Wall(1, 0, 1, 1);
        Program.Wall(0, -1, 1, 1);
        GameObject stalfos = Program.Box("Stalfos", "Enemy", 0, 0);
        stalfos.AddComponent<Rigidbody>().isKinematic = true;
        StalfosMovement movement = stalfos.AddComponent<StalfosMovement>();
        Run(1);
        // Across 600 frames the set of picked directions must be exactly Up and Left. The final
        // velocity must be 4 units a second along +y.
        HashSet<Movement.Directions> picked = new HashSet<Movement.Directions>();
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Step(1f / 60);
            picked.Add(movement.direction);
        }
        Assert.Equal(new HashSet<Movement.Directions> { Movement.Directions.Up, Movement.Directions.Left }, picked);
        Assert.Equal(new Vector3(0, 4, 0), stalfos.GetComponent<Rigidbody>().velocity);
        // Closing the other two sides leaves no open direction. Five game seconds must still
        // finish within five seconds of real time.
        Program.Wall(-1, 0, 1, 1);
        Program.Wall(0, 1, 1, 1);
        Assert.True(Task.Run(() => Run(5)).Wait(5000));
    }

    [Fact]
    public void StalfosNew()
    {
        Room();
        Random.InitState(2);
        GameObject stalfos = Program.Box("Stalfos", "Enemy", 0, 0);
        stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<StalfosMovementNew>();
        // Records each whole-number cell the Stalfos stops exactly on. Each new cell must be one
        // unit from the last, so it walks a tile at a time, and it must stay within ±4 inside the
        // room.
        HashSet<Vector3> cells = new HashSet<Vector3> { Vector3.zero };
        Vector3 last = Vector3.zero;
        for (int frame = 0; frame < 1200; frame++)
        {
            Engine.Step(1f / 60);
            Vector3 at = stalfos.transform.position;
            Assert.InRange(at.x, -4, 4);
            Assert.InRange(at.y, -4, 4);
            Vector3 cell = new Vector3(Mathf.Round(at.x), Mathf.Round(at.y), 0);
            if (cell == at && cell != last)
            {
                Assert.Equal(1, (cell - last).magnitude);
                last = cell;
                cells.Add(cell);
            }
        }
        // The start cell plus more than five in all over 20 seconds shows it keeps wandering.
        Assert.True(cells.Count > 5);
    }

    [Fact]
    public void StalfosNewIsBlockedByWallsNotByIgnoredTags()
    {
        Random.InitState(2);
        // These walls make a one-unit corridor along y = 0, closed at x = −1 and x = 5. A trigger
        // Key at x = 1 and a Player-tagged box at x = 2 lie inside it.
        Program.Wall(2, 1, 8, 1);
        Program.Wall(2, -1, 8, 1);
        Program.Wall(-1, 0, 1, 1);
        Program.Wall(5, 0, 1, 1);
        Program.Box("Key", "Key", 1, 0, true);
        Program.Box("Player", "Player", 2, 0);
        GameObject stalfos = Program.Box("Stalfos", "Enemy", 0, 0);
        stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<StalfosMovementNew>();
        float farthest = 0;
        for (int frame = 0; frame < 240; frame++)
        {
            Engine.Step(1f / 60);
            Assert.InRange(stalfos.transform.position.x, -.001f, 4.001f);
            Assert.Equal(0, stalfos.transform.position.y);
            // Reaching x ≥ 3 while staying on y = 0 within 0 to 4 shows that neither the key nor
            // the player box stops the Stalfos.
            farthest = System.Math.Max(farthest, stalfos.transform.position.x);
        }
        Assert.True(farthest >= 3);
        // Engine.Clear empties the scene so a second layout can be built in this test. Here the
        // origin is walled on all four sides, so a one-second run must end within five seconds of
        // real time with the Stalfos unmoved.
        Engine.Clear();
        Program.Wall(0, 1, 3, 1);
        Program.Wall(0, -1, 3, 1);
        Program.Wall(-1, 0, 1, 1);
        Program.Wall(1, 0, 1, 1);
        stalfos = Program.Box("Stalfos", "Enemy", 0, 0);
        stalfos.AddComponent<Rigidbody>();
        stalfos.AddComponent<StalfosMovementNew>();
        Assert.True(Task.Run(() => Run(1)).Wait(5000));
        Assert.Equal(Vector3.zero, stalfos.transform.position);
    }
}

/*
 * Checks the player's sword and boomerang and the enemies' attacks. Each test builds a scene with
 * the Program helpers, presses keys through Input, and advances time with the inherited Run or
 * with single Engine.Step frames, then asserts on component fields. The SceneTest constructor
 * clears the engine first, so no objects carry over from one test to the next.
 */
using UnityEngine;
using Xunit;

public class CombatJobTests : SceneTest
{
    /// <summary>
    /// Sets currentHP before any frame runs, so each test starts the enemy from a known hit-point
    /// count.
    /// </summary>
    static EnemyHealth Enemy(string name, float x, float y, int currentHP)
    {
        EnemyHealth enemy = Program.Box(name, "Enemy", x, y).AddComponent<EnemyHealth>();
        enemy.currentHP = currentHP;
        return enemy;
    }

    [Fact]
    public void Sword()
    {
        WeaponUse weapons = Program.Player(0, 0).GetComponent<WeaponUse>();
        // The Stalfos, with 1 HP, stands left of the player and the OldMan right. After one swing
        // the tag search must find only the OldMan, so the Stalfos is expected to be gone.
        Enemy("Stalfos", -.2f, -1.75f, 1);
        EnemyHealth oldMan = Enemy("OldMan", .2f, -1.75f, 5);
        Input.PressKey(KeyCode.X);
        Run(.1f);
        Assert.True(weapons.attacking);
        Assert.Equal(oldMan.gameObject, GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal(4, oldMan.currentHP);
        Assert.True(oldMan.OldManMad);
        // A second press during the same swing must not hit again, so HP stays at 4.
        Input.PressKey(KeyCode.X);
        Run(.1f);
        Assert.Equal(4, oldMan.currentHP);
        // Two tenths of a second later the swing has ended and the Weapon object is removed, so a
        // third press lands another hit.
        Run(.2f);
        Assert.False(weapons.attacking);
        Assert.Null(GameObject.FindGameObjectWithTag("Weapon"));
        Input.PressKey(KeyCode.X);
        Run(.1f);
        Assert.Equal(3, oldMan.currentHP);
    }

    [Fact]
    public void Boomerang()
    {
        WeaponUse weapons = Program.Player(0, 0).GetComponent<WeaponUse>();
        Input.PressKey(KeyCode.Z);
        // Run(.5f) is 30 frames (30 − .5 = 29.5). At 8 units a second downward the boomerang is
        // past y = −4, with its local right axis pointing mostly down.
        Run(.5f);
        GameObject thrown = GameObject.FindGameObjectWithTag("Weapon");
        Assert.Equal(new Vector3(0, -8, 0), thrown.GetComponent<Rigidbody>().velocity);
        Assert.True(thrown.transform.position.y < -4);
        Assert.True(thrown.transform.TransformDirection(Vector3.right).y > .5f);
        // Steps one frame at a time until attacking is set again, capped at 300 frames so a
        // boomerang that never comes back cannot hang the test.
        for (int frame = 0; frame < 300 && !weapons.attacking; frame++)
        {
            Engine.Step(1f / 60);
        }
        Assert.True(weapons.attacking);
        // At that moment the boomerang is hidden but still exists. A further quarter second clears
        // both attacking and the Weapon object.
        Assert.False(thrown.GetComponent<SpriteRenderer>().enabled);
        Run(.25f);
        Assert.False(weapons.attacking);
        Assert.Null(GameObject.FindGameObjectWithTag("Weapon"));
    }

    [Fact]
    public void BoomerangHitReturnsItFreezesAndAnEnemysHurtsThePlayer()
    {
        // A fixed seed makes the Stalfos's random walk repeat from run to run.
        Random.InitState(1);
        GameObject player = Program.Player(0, 0);
        GameObject stalfos = Program.Box("Stalfos", "Enemy", 0, -3);
        stalfos.AddComponent<Rigidbody>();
        StalfosMovementNew movement = stalfos.AddComponent<StalfosMovementNew>();
        stalfos.AddComponent<IsFreezable>();
        // The boomerang thrown down hits the Stalfos three units below. After a second it is gone
        // and the Stalfos's movement is disabled.
        Input.PressKey(KeyCode.Z);
        Run(1);
        Assert.Null(GameObject.FindGameObjectWithTag("Weapon"));
        Assert.False(movement.enabled);
        Vector3 frozenAt = stalfos.transform.position;

        // Spawned three units right of the player, owned by the Stalfos and flagged as an enemy's,
        // this boomerang flies left into the player.
        GameObject thrown = Object.Instantiate(player.GetComponent<WeaponUse>().boomerang, new Vector3(3, 0, 0), Quaternion.identity);
        thrown.GetComponent<Throwable>().player = stalfos;
        thrown.GetComponent<Throwable>().is_enemy = true;
        thrown.GetComponent<Rigidbody>().velocity = new Vector3(-8, 0, 0);
        Run(1);
        // It costs the player one HP, from 6 to 4... to 4 from the full 6 minus its hit, while the
        // frozen Stalfos must not have moved. Half a second later its movement is enabled again.
        Assert.Equal(4, player.GetComponent<PlayerHealth>().currentHP);
        Assert.Equal(frozenAt, stalfos.transform.position);
        Run(.5f);
        Assert.True(movement.enabled);
    }

    [Fact]
    public void OldMansFire()
    {
        GameObject player = Program.Player(0, 0);
        EnemyHealth oldMan = Enemy("OldMan", 0, -1.75f, 5);
        // The fire sits four units right of the player, with a wall at x = 2 between them.
        GameObject fire = Program.Box("Fire", "Projectile", 4, 0, true);
        fire.AddComponent<Rigidbody>();
        ShootProjectile shooter = fire.AddComponent<ShootProjectile>();
        shooter.player = player;
        shooter.OldMan = oldMan.gameObject;
        GameObject wall = Program.Box("Wall", "Wall", 2, 0);
        Run(1);
        // While the OldMan is untouched, the fire stays where it was placed.
        Assert.Equal(new Vector3(4, 0, 0), fire.transform.position);
        // Striking the OldMan sets the fire moving, but the wall stops it between x = 3 and 4, so
        // the player keeps 6 HP.
        Input.PressKey(KeyCode.X);
        Run(1);
        Assert.InRange(fire.transform.position.x, 3, 4);
        Assert.Equal(6, player.GetComponent<PlayerHealth>().currentHP);
        // With the wall gone, the fire reaches the player and costs one HP. It is left moving at 3
        // units a second toward −x, with canAttack cleared.
        wall.SetActive(false);
        Run(1.5f);
        Assert.Equal(5, player.GetComponent<PlayerHealth>().currentHP);
        Assert.Equal(-3, fire.GetComponent<Rigidbody>().velocity.x, 3);
        Assert.False(shooter.canAttack);
    }
}

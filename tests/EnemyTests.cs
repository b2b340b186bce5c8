/*
 * Exercises the enemy components in a simulated scene inherited from SceneTest. Each test builds
 * enemies and props with its helpers, advances time with Host.Frame or Frames, and fires collision
 * and trigger callbacks by name to drive damage, movement, shooting and audio. Assertions read
 * public fields on the enemy, on jhony and on spawned objects, which are found by their "(Clone)"
 * suffix. Checks that an object is gone always come after a further frame, because Unity's Destroy
 * takes effect at the end of a frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// Builds an object with an EnemyBullet component and registers it through Host.Prefab, so
    /// copies spawned from it carry the "EnemyBullet(Clone)" name the turret, dragon and trap tests
    /// search for.
    /// </summary>
    GameObject EnemyBulletPrefab()
    {
        GameObject bullet = Thing("EnemyBullet");
        bullet.AddComponent<EnemyBullet>();
        return Host.Prefab(bullet);
    }

    [Fact]
    public void DamageKillsDropsLootAndFeedsTheStreakUnlessInvincible()
    {
        // Grunt at (5, 1); the hp of 40 asserted after one landed hit of 10 shows it starts at 50.
        EnemyBasics enemy = Enemy("Grunt", 5, 1);
        Host.Frame();
        enemy.GetDamage(10);
        // While isInvincible is set, the second hit of 10 must change nothing, which the 40 below
        // confirms.
        enemy.isInvincible = true;
        enemy.GetDamage(10);
        Assert.Equal(40, enemy.hp);
        enemy.isInvincible = false;
        // 40 brings hp to exactly 0, so the kill must happen at zero and not only below it.
        enemy.GetDamage(40);
        Host.Frame();
        Assert.True(enemy == null);
        // The kill adds one to jhony's streak.
        Assert.Equal(1, jhony.superStreak);
        // Exactly one clone must exist after the kill, and it lies at the enemy's last position
        // (5, 1).
        GameObject loot = Host.scene.Single(go => go.name.EndsWith("(Clone)"));
        Assert.Equal(new Vector3(5, 1), loot.transform.position);
    }

    [Fact]
    public void SuperJhonyMovingAgainstAnEnemyHurtsIt()
    {
        EnemyBasics enemy = Enemy("Grunt", 5);
        EnemyBasics golem = Enemy("Golem", -5);
        Host.Frame();
        Collide(enemy.gameObject, "Stay");
        jhony.isSuper = true;
        // Jhony's Enter on the enemy while super sets that enemy's hitDamage to 30 and hitForce to
        // 20, the values the Stay checks below rely on.
        Collide(jhony.gameObject, "Enter", enemy.gameObject);
        Assert.Equal((30, 20), (enemy.hitDamage, enemy.hitForce));
        // Jhony is still standing, so this contact does no damage and hp stays at 50.
        Collide(enemy.gameObject, "Stay");
        Assert.Equal(50, enemy.hp);
        // Once jhony moves at speed 1, contact deals the 30 hitDamage (50 − 30 = 20) and pushes
        // the enemy at the hitForce of 20.
        jhony.playerRigidbody2D.velocity = new Vector2(1, 0);
        Collide(enemy.gameObject, "Stay");
        Assert.Equal(20, enemy.hp);
        Assert.Equal(20, enemy.enemyRigidBody.velocity.magnitude, 3);
        // The Golem keeps its 50 hp even with hitDamage 30 and a moving super jhony.
        golem.hitDamage = 30;
        Collide(golem.gameObject, "Stay");
        Assert.Equal(50, golem.hp);
        // Without super mode the same moving contact leaves hp at 20.
        jhony.isSuper = false;
        Collide(enemy.gameObject, "Stay");
        Assert.Equal(20, enemy.hp);
    }

    [Fact]
    public void ChaserRunsAtJhonyAndHitsHimUnlessSuper()
    {
        EnemyBasics enemy = Enemy("Chaser", 10);
        enemy.gameObject.AddComponent<EnemyMovementChase>();
        enemy.gameObject.AddComponent<EnemyAttackMelee>().hitDamage = 10;
        Host.Frame();
        // Entering the chaser's trigger plays its attack sound exactly once.
        Trigger(enemy.gameObject, "Enter");
        Assert.Same(enemy.attackSound, enemy.audioSource.played.Single());
        Trigger(enemy.gameObject, "Stay");
        // One step of chasing toward jhony at the origin: speed 4 times a 0.02 step takes x from
        // 10 to 9.92.
        Assert.Equal(10 - 4 * 0.02f, enemy.transform.position.x, 4);
        // Facing jhony on its left is a rotation of ±180 degrees, so the absolute value is
        // compared.
        Assert.Equal(180, Math.Abs(Angle(enemy.transform)), 2);
        Assert.True(enemy.EnemyAnimations.GetBool("IsMoving"));
        Trigger(enemy.gameObject, "Exit");
        Assert.False(enemy.EnemyAnimations.GetBool("IsMoving"));

        // Contact lets the melee attack land: hitDamage 10 takes jhony from 100 to 90 and knocks
        // him toward negative x, away from the chaser.
        Collide(enemy.gameObject, "Stay");
        Assert.True(enemy.EnemyAnimations.GetBool("Attack"));
        Assert.Equal(90, jhony.hp);
        Assert.True(jhony.playerRigidbody2D.velocity.x < 0);
        // In super mode the same contact costs jhony nothing.
        jhony.isSuper = true;
        Collide(enemy.gameObject, "Stay");
        Assert.Equal(90, jhony.hp);
    }

    [Fact]
    public void ChaserSlowsOnWallsItBreaksAndSpeedsUpAfter()
    {
        EnemyBasics enemy = Enemy("Chaser", 10);
        var chase = enemy.gameObject.AddComponent<EnemyMovementChase>();
        enemy.gameObject.AddComponent<EnemyAttackMelee>();
        // Layer 6 together with DestructibleObject makes the wall count as something the chaser
        // breaks.
        GameObject wall = Thing("Wall", 11);
        wall.layer = 6;
        wall.AddComponent<DestructibleObject>().hitsBeforeDestroy = 5;
        Host.Frame();
        // Touching the wall drops chaseSpeed to 1 and costs the wall one hit, 5 to 4; leaving it
        // restores the speed of 4.
        Collide(enemy.gameObject, "Stay", wall);
        Assert.Equal(1, chase.chaseSpeed);
        Assert.Equal(4, wall.GetComponent<DestructibleObject>().hitsBeforeDestroy);
        Collide(enemy.gameObject, "Exit", wall);
        Assert.Equal(4, chase.chaseSpeed);
    }

    [Fact]
    public void PatrolWalksItsWaypointsThereAndBack()
    {
        EnemyBasics enemy = Enemy("Patrol", 0, 10);
        var patrol = enemy.gameObject.AddComponent<EnemyPatrol>();
        patrol.waypoints = Points(new Vector3(2, 10), new Vector3(4, 10), new Vector3(4, 12));
        var visited = new System.Collections.Generic.List<Vector3>();
        // Eight one-second frames; a position is recorded only when it changes, so time spent at
        // one waypoint yields a single entry.
        for (int i = 0; i < 8; i++)
        {
            Host.Frame(1);
            if (visited.Count == 0 || !visited[^1].Equals(enemy.transform.position)) visited.Add(enemy.transform.position);
            if (i == 1) Assert.Equal(90, Angle(enemy.transform), 2);
        }
        // The order 0, 1, 2, 1, 0, 1 shows the route reverses at each end instead of looping.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }.Select(i => patrol.waypoints[i].position), visited.Take(6));
        Assert.True(enemy.EnemyAnimations.GetBool("IsMoving"));
        // A patrolSpeed of 0 keeps the enemy where it is and clears IsMoving.
        patrol.patrolSpeed = 0;
        Host.Frame(1);
        Assert.Equal(visited[^1], enemy.transform.position);
        Assert.False(enemy.EnemyAnimations.GetBool("IsMoving"));
    }

    [Fact]
    public void TurretFiresAtItsRateAndItsBulletsHurtJhony()
    {
        EnemyBasics enemy = Enemy("Turret", 5, 0, EnemyBulletPrefab());
        enemy.gameObject.AddComponent<EnemyAreaTurret>().turretFireRate = 1;
        Host.Frame();
        // Two Stay callbacks in the same frame produce a single bullet and sound, so the fire rate
        // of 1 gates repeat shots.
        Trigger(enemy.gameObject, "Stay");
        Trigger(enemy.gameObject, "Stay");
        Assert.Equal(180, Math.Abs(Angle(enemy.transform)), 2);
        GameObject bullet = Named("EnemyBullet(Clone)").Single();
        Assert.Equal(enemy.bulletSpawn.position, bullet.transform.position);
        Assert.Single(enemy.audioSource.played);
        Host.Frame();
        // Speed 25 times a 0.02 step moves the bullet from x = 5 to 4.5, toward jhony.
        Assert.Equal(5 - 25 * 0.02f, bullet.transform.position.x, 3);
        // The hit takes 5 hp (100 to 95) and removes the bullet.
        Collide(bullet, "Enter");
        Host.Frame();
        Assert.Equal(95, jhony.hp);
        Assert.True(bullet == null);
        // After one more second a fresh Stay fires again, and with the first bullet gone exactly
        // one remains.
        Host.Frame(1);
        Trigger(enemy.gameObject, "Stay");
        Assert.Single(Named("EnemyBullet(Clone)"));
        // Five seconds without any trigger leave no bullet in the scene.
        Frames(3, 1);
        Frames(2, 1);
        Assert.Empty(Named("EnemyBullet(Clone)"));
    }

    [Fact]
    public void GolemAttacksThenIsStunnedAndVulnerable()
    {
        GameObject area = Thing("AreaBullet");
        area.AddComponent<EnemyAreaBullet>();
        EnemyBasics golem = Enemy("Golem", 5, 0, Host.Prefab(area));
        var sprite = golem.gameObject.AddComponent<SpriteRenderer>();
        var patrol = golem.gameObject.AddComponent<EnemyPatrol>();
        // An empty waypoint array leaves the patrol with nowhere to walk, so only the attack logic
        // moves the Golem's state.
        patrol.waypoints = new Transform[0];
        var attack = golem.gameObject.AddComponent<EnemyHeavyAreaAttack>();
        attack.stunnedTime = 2;
        attack.stunnedColor = new Color(0, 0, 1, 1);
        Host.Frame();
        // The Golem is invincible until its attack ends in a stun.
        Assert.True(golem.isInvincible);
        // Entering its range halts the patrol at speed 0, starts the Attack animation and turns it
        // to face jhony.
        Trigger(golem.gameObject, "Enter");
        Assert.Equal(0, patrol.patrolSpeed);
        Assert.True(golem.EnemyAnimations.GetBool("Attack"));
        Assert.Equal(180, Math.Abs(Angle(golem.transform)), 2);
        // One second into the attack the area bullet spawns and the attack sound plays.
        Host.Frame(1);
        Assert.Single(Named("AreaBullet(Clone)"));
        Assert.Single(golem.audioSource.played);
        // Another second plus a frame puts the Golem in its stun: vulnerable and tinted with
        // stunnedColor.
        Host.Frame(1);
        Host.Frame();
        Assert.True(golem.EnemyAnimations.GetBool("IsStunned"));
        Assert.False(golem.isInvincible);
        Assert.Equal(attack.stunnedColor, sprite.color);
        // Once the 2-second stun ends after jhony leaves, IsStunned clears and the patrol speed is
        // back to 2.
        Trigger(golem.gameObject, "Exit");
        Frames(2, 1);
        Assert.False(golem.EnemyAnimations.GetBool("IsStunned"));
        Assert.Equal(2, patrol.patrolSpeed);
        // With nobody in range no further attack follows, so the sound count stays at one.
        Frames(3, 1);
        Assert.Single(golem.audioSource.played);

        // Enter, Exit, Enter in quick succession still starts attacks; within five seconds the
        // speed is 0 again and two more plays bring the count to 3.
        Trigger(golem.gameObject, "Enter");
        Trigger(golem.gameObject, "Exit");
        Trigger(golem.gameObject, "Enter");
        Frames(5, 1);
        Assert.Equal(0, patrol.patrolSpeed);
        Assert.Equal(3, golem.audioSource.played.Count);
    }

    [Fact]
    public void AreaBulletGrowsHurtsAndKnocksJhonyAndFades()
    {
        GameObject area = Thing("AreaBullet", 3);
        area.AddComponent<EnemyAreaBullet>();
        Host.Frame();
        // Two frames are enough for the area bullet to grow past a y scale of 1.5.
        Host.Frame();
        Assert.True(area.transform.localScale.y > 1.5f);
        // Entering deals 70 (100 to 30) and knocks jhony toward negative x, away from the bullet
        // at x = 3.
        Trigger(area, "Enter");
        Assert.Equal(30, jhony.hp);
        Assert.True(jhony.playerRigidbody2D.velocity.x < 0);
        // The bullet removes itself within 24 more frames.
        Frames(24);
        Assert.True(area == null);
    }

    [Fact]
    public void BaldheadSitsOnItsBodyAndAimsAtJhony()
    {
        var body = new GameObject("Body");
        body.transform.position = new Vector3(3, 4);
        body.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
        GameObject gun = Thing("Baldhead");
        var baldhead = gun.AddComponent<Baldhead>();
        baldhead.body = body.transform;
        baldhead.target = jhony.transform;
        Host.Frame();
        // The gun follows its body's position at (3, 4) and uses a z of 1.
        Assert.Equal(new Vector3(3, 4, 1), gun.transform.position);
        Trigger(gun, "Stay");
        // Aiming from (3, 4) at jhony at the origin gives atan2(−4, −3), about −126.87 degrees.
        Assert.Equal(Mathf.Atan2(-4, -3) * Mathf.Rad2Deg, Angle(gun.transform), 2);
        Trigger(gun, "Exit");
        // When jhony leaves, the gun returns to the body's 30-degree rotation.
        Assert.Equal(30, Angle(gun.transform), 2);
    }

    [Fact]
    public void DragonPatrolsInALoopAndChasesAVisibleJhony()
    {
        EnemyBasics enemy = Enemy("Dragon", 10, 0, EnemyBulletPrefab());
        enemy.gameObject.AddComponent<EnemyAreaTurret>().turretFireRate = 1;
        var dragon = enemy.gameObject.AddComponent<Dragon>();
        dragon.DragonAudio = enemy.gameObject.AddComponent<AudioSource>();
        dragon.waypoints = Points(new Vector3(12, 0), new Vector3(14, 0), new Vector3(13, 1));
        // The dragon visits waypoints 0, 1, 2 and then 0 again, a loop unlike the patrol's
        // there-and-back.
        foreach (int i in new[] { 0, 1, 2, 0 })
        {
            Host.Frame(1);
            Assert.Equal(dragon.waypoints[i].position, enemy.transform.position);
        }
        Assert.Equal(0, Angle(enemy.transform), 2);

        Trigger(enemy.gameObject, "Enter");
        Assert.Same(enemy.attackSound, enemy.audioSource.played.Single());
        // Seeing jhony unmutes the dragon audio, starts moving and fires one bullet right away.
        Trigger(enemy.gameObject, "Stay");
        Assert.False(dragon.DragonAudio.mute);
        Assert.True(enemy.EnemyAnimations.GetBool("IsMoving"));
        Assert.Single(Named("EnemyBullet(Clone)"));
        // One second of chasing moves x from 12 to 8, and a second bullet is fired without another
        // attack sound.
        Host.Frame(1);
        Assert.Equal(8, enemy.transform.position.x, 3);
        Assert.Equal(2, Named("EnemyBullet(Clone)").Length);
        Assert.Single(enemy.audioSource.played);

        // Hidden, jhony is no longer chased: the audio mutes, movement stops and no new bullet is
        // fired.
        jhony.isPlayerHidden = true;
        Trigger(enemy.gameObject, "Stay");
        Host.Frame(1);
        Assert.True(dragon.DragonAudio.mute);
        Assert.False(enemy.EnemyAnimations.GetBool("IsMoving"));
        Assert.Equal(2, Named("EnemyBullet(Clone)").Length);

        jhony.isPlayerHidden = false;
        // After jhony leaves, the dragon returns to waypoint 0 at x = 12 with its audio still
        // muted.
        Trigger(enemy.gameObject, "Exit");
        Host.Frame(1);
        Assert.True(dragon.DragonAudio.mute);
        Assert.Equal(12, enemy.transform.position.x, 3);
    }

    [Fact]
    public void FloorTrapMakesTheStatueFireOnce()
    {
        var statue = new GameObject("DragonStatue");
        var shoot = statue.AddComponent<DragonTrapShoot>();
        shoot.bulletPrefab = EnemyBulletPrefab();
        shoot.bulletSpawn = new GameObject("Mouth").transform;
        shoot.bulletSpawn.position = new Vector3(7, 7);
        GameObject trap = Thing("FloorTrap");
        trap.AddComponent<DragonStatueFloorTrap>().dragonStatue = statue;
        Host.Frame();
        // Stepping on the trap makes the statue fire a single bullet from its mouth at (7, 7).
        Trigger(trap, "Enter");
        Assert.Equal(new Vector3(7, 7), Named("EnemyBullet(Clone)").Single().transform.position);
    }
}

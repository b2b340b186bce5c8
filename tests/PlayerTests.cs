/*
 * Drives jhony, the player that SceneTest provides, through simulated input and frames: movement,
 * dash energy, both weapons, melee, damage and lives, pickups, super mode and level exits. Input
 * comes from Host.SetAxis, Host.Press and Release, and Tap. Most assertions read jhony's fields,
 * its HUD text and the clips recorded on its audio sources. Spawned objects are found by their
 * "(Clone)" names, and removal is checked after a further frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void VerticalAxisPushesAlongFacingAndHorizontalTurns()
    {
        Host.Frame();
        // Vertical input pushes along jhony's facing, which starts upward, so y grows while x
        // stays at 0.
        Host.SetAxis("Vertical", 1);
        Frames(10);
        Assert.True(jhony.transform.position.y > 0.3f);
        Assert.Equal(0, jhony.transform.position.x, 4);
        Assert.True(jhony.playerAnimations.GetBool("IsMoving"));
        // Horizontal input rotates jhony; a positive axis turns clockwise, giving a negative
        // angle.
        Host.SetAxis("Horizontal", 1);
        Frames(50);
        Assert.True(Angle(jhony.transform) < -10);
    }

    [Fact]
    public void DashNeedsEnergyOver15AndCostsNothingInSuperMode()
    {
        Host.Frame();
        Host.SetAxis("Vertical", 1);
        // A dash leaves 20.1 energy and launches jhony upward at over 99.
        Tap(KeyCode.Space);
        Assert.Equal(20.1f, jhony.energy, 3);
        Assert.True(jhony.playerRigidbody2D.velocity.y > 99);
        // Three taps yield only two dash sounds: after the second dash the 0.1 left is below the
        // 15 a dash needs.
        Tap(KeyCode.Space);
        Tap(KeyCode.Space);
        Assert.Equal(2, jhony.audioSource.played.Count(c => c == jhony.dashSound));
        Assert.Equal(0.1f, jhony.energy, 3);

        // In super mode a dash still launches jhony, yet energy rises by 0.1 rather than falling,
        // so it costs nothing.
        jhony.isSuper = true;
        Frames(50);
        float energy = jhony.energy;
        Tap(KeyCode.Space);
        Assert.Equal(energy + 0.1f, jhony.energy, 3);
        Assert.True(jhony.playerRigidbody2D.velocity.y > 99);
    }

    [Fact]
    public void PistolFiresABulletPerPressAndReloads()
    {
        Host.Frame();
        // J spawns one bullet at bulletSpawn and plays the shoot sound.
        Tap(KeyCode.J);
        GameObject bullet = Named("PlayerBullet(Clone)").Single();
        Assert.Equal(jhony.bulletSpawn.position, bullet.transform.position);
        Assert.Contains(jhony.shootSound, jhony.audioSource.played);
        Host.Frame();
        // "7|16" reads clip then reserve: one round of eight is spent.
        Assert.Equal("7|16", jhony.bulletsInPistolCounter.text);
        Assert.Equal(1.5f, bullet.transform.position.y, 3);
        // With 3 in reserve, a reload tops the clip from 7 to 8 and leaves 2.
        jhony.bullets = 3;
        Tap(KeyCode.K);
        Host.Frame();
        Assert.Equal("8|2", jhony.bulletsInPistolCounter.text);
    }

    [Fact]
    public void MiniFiresWhileHeldAtItsRateAndEmptyClipOrReserveDoNothing()
    {
        Host.Frame();
        // E switches to the minigun and swaps the HUD images.
        Tap(KeyCode.E);
        Assert.True(Manager.miniImage.activeSelf);
        Assert.False(Manager.pistolImage.activeSelf);
        // The minigun clip starts empty, so holding J fires nothing.
        Host.Press(KeyCode.J);
        Frames(3);
        Assert.Empty(Named("PlayerBullet(Clone)"));
        Host.Release(KeyCode.J);
        // The reload moves the whole reserve into the clip, leaving 0.
        Tap(KeyCode.K);
        Assert.Equal(0, jhony.bullets);
        // Holding J over four 0.06-second frames fires two bullets, so the clip shows 14.
        Host.Press(KeyCode.J);
        Frames(4, 0.06f);
        Host.Release(KeyCode.J);
        Frames(4, 0.06f);
        Assert.Equal(2, Named("PlayerBullet(Clone)").Length);
        Assert.Equal("14|0", jhony.bulletsInMiniCounter.text);
        // A reserve of 3 tops the clip from 14 to 17; the next K with an empty reserve plays no
        // reload sound.
        jhony.bullets = 3;
        Tap(KeyCode.K);
        int reloads = jhony.audioSource.played.Count(c => c == jhony.reloadSound);
        Tap(KeyCode.K);
        Assert.Equal(reloads, jhony.audioSource.played.Count(c => c == jhony.reloadSound));
        // Switching back keeps the minigun counter at 17|0 and restores the pistol image.
        Tap(KeyCode.E);
        Assert.Equal("17|0", jhony.bulletsInMiniCounter.text);
        Assert.True(Manager.pistolImage.activeSelf);
        Assert.False(Manager.miniImage.activeSelf);
    }

    [Fact]
    public void PlayerBulletDamagesEnemiesAndDestructiblesAndIsDestroyed()
    {
        EnemyBasics enemy = Enemy("Grunt", 5);
        Host.Frame();
        Tap(KeyCode.J);
        GameObject bullet = Named("PlayerBullet(Clone)")[0];
        // A bullet hit takes the Grunt from 50 to 35 and removes the bullet.
        Collide(bullet, "Enter", enemy.gameObject);
        Host.Frame();
        Assert.Equal(35, enemy.hp);
        Assert.True(bullet == null);
    }

    [Fact]
    public void MeleeHitBoxHitsAnEnemyOnceStaminaAllowsAndIsGoneAfterATenthOfASecond()
    {
        EnemyBasics enemy = Enemy("Grunt", 0, 2);
        Host.Frame();
        // N spawns a melee hit box at bulletSpawn.
        Tap(KeyCode.N);
        GameObject box = Named("MeleeHitBox(Clone)").Single();
        Assert.Equal(jhony.bulletSpawn.position, box.transform.position);
        // The box hits once for 20 (50 to 30) and knocks the enemy back; a second N right away
        // spawns no new box.
        Collide(box, "Enter", enemy.gameObject);
        Tap(KeyCode.N);
        Assert.Single(Named("MeleeHitBox(Clone)"));
        Assert.Equal(30, enemy.hp);
        Assert.True(enemy.enemyRigidBody.velocity.magnitude > 0);
        // The box survives four frames and is gone after the fifth, a tenth of a second.
        Frames(4);
        Assert.True(box != null);
        Host.Frame();
        Assert.True(box == null);
        var hitBox = jhony.meleeHitPrefab.GetComponent<PlayerMeleeHitBox>();
        // A box that struck something played the hit clip.
        Assert.Same(hitBox.hit, box.GetComponent<AudioSource>().played.Single());

        // After 30 frames another swing is allowed, and a box that hits nothing plays noHit.
        Frames(30);
        Tap(KeyCode.N);
        Host.Frame();
        Assert.Same(hitBox.noHit, Named("MeleeHitBox(Clone)").Single().GetComponent<AudioSource>().played[0]);
    }

    [Fact]
    public void DamageCostsALifeAndRespawnsThenDeathPausesTheGame()
    {
        Host.Frame();
        // 30 damage leaves 70 of 100 hp, shown as a bar value of 0.7.
        jhony.GetDamage(30);
        Host.Frame();
        Assert.Equal(0.7f, jhony.hpBar.value, 3);
        // The next 70 empties hp: a life is lost, hp returns to 100 and jhony respawns at
        // spawn[1].
        jhony.currentSpawnIndex = 1;
        jhony.GetDamage(70);
        Host.Frame();
        Host.Frame();
        Assert.Equal(2, jhony.lives);
        Assert.Equal("x2", jhony.livesCounter.text);
        Assert.Equal(100, jhony.hp);
        Assert.Equal(jhony.spawn[1].position, jhony.transform.position);

        // With no lives left, death sets timeScale to 0 and shows both the dead sign and the pause
        // panel.
        jhony.lives = 0;
        jhony.GetDamage(100);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager.deadSign.activeSelf && Manager.pausePanel.activeSelf);
    }

    [Fact]
    public void LivesPickupAddsALifeUpToMaxLives()
    {
        GameObject first = Thing("Lives");
        first.AddComponent<Lives>();
        GameObject second = Thing("Lives");
        second.AddComponent<Lives>();
        Host.Frame();
        // At 2 lives the first pickup raises them to 3 and is used up; the second stays because 3
        // is the limit.
        jhony.lives = 2;
        Trigger(first, "Enter");
        Trigger(second, "Enter");
        Host.Frame();
        Assert.Equal(3, jhony.lives);
        Assert.True(first == null);
        Assert.True(second != null);
    }

    [Fact]
    public void PotionsArePickedUpAndDrunk()
    {
        // The two potions differ only by object name, and each fills its own counter, so the name
        // decides the kind.
        GameObject hpPrefab = Host.Prefab(Thing("HpPotion"));
        hpPrefab.AddComponent<Potion>();
        GameObject hidingPrefab = Host.Prefab(Thing("HidingPotion"));
        hidingPrefab.AddComponent<Potion>();
        GameObject hp = Object.Instantiate(hpPrefab, Vector3.zero, Quaternion.identity);
        GameObject hiding = Object.Instantiate(hidingPrefab, Vector3.zero, Quaternion.identity);
        jhony.hidingPotionDuration = 1;
        Host.Frame();
        Trigger(hp, "Enter");
        Trigger(hiding, "Enter");
        Host.Frame();
        Assert.True(hp == null && hiding == null);
        Assert.Equal(2, jhony.audioSource.played.Count(c => c == jhony.pickupPotionSound));
        Assert.Equal("x1", jhony.hpPotionsCounter.text);
        Assert.Equal("x1", jhony.hidingPotionsCounter.text);

        // From 80 hp a potion heals 15 to 95, the next is capped at 100, and the third finds none
        // left.
        jhony.hpPotions = 2;
        jhony.GetDamage(20);
        Tap(KeyCode.Alpha1);
        Assert.Equal(95, jhony.hp);
        Tap(KeyCode.Alpha1);
        Tap(KeyCode.Alpha1);
        Assert.Equal(100, jhony.hp);
        Assert.Equal(2, jhony.audioSource.played.Count(c => c == jhony.drinkPotion));
        // With a duration of 1, jhony stays hidden through 45 frames and is visible again after
        // 50.
        Tap(KeyCode.Alpha2);
        Assert.True(jhony.IsPlayerHidden());
        Frames(45);
        Assert.True(jhony.IsPlayerHidden());
        Frames(5);
        Assert.False(jhony.IsPlayerHidden());
        // With no hiding potions left, the key does nothing.
        Tap(KeyCode.Alpha2);
        Assert.False(jhony.IsPlayerHidden());
        Assert.Equal(0, jhony.hidingPotions);
    }

    [Fact]
    public void TenthKillStartsSuperModeForTwentySeconds()
    {
        EnemyBasics enemy = Enemy("Grunt", 5);
        Host.Frame();
        // Starting from 9, this kill makes the tenth in the streak.
        jhony.superStreak = 9;
        enemy.GetDamage(50);
        Host.Frame();
        Assert.True(enemy == null);
        Host.Frame();
        Assert.Equal("STREAK: 10", jhony.streakText.text);
        Assert.True(jhony.isSuper);
        Assert.False(jhony.superAudioSource.mute);
        Assert.True(jhony.backgroundAudioSource.mute);
        // Super mode lasts 20 seconds: it is still on after 19 one-second frames and ends on the
        // twentieth, which also resets the streak and swaps the music back.
        Frames(19, 1);
        Assert.True(jhony.isSuper);
        Host.Frame(1);
        Assert.False(jhony.isSuper);
        Assert.Equal(0, jhony.superStreak);
        Assert.True(jhony.superAudioSource.mute);
        Assert.False(jhony.backgroundAudioSource.mute);
    }

    [Fact]
    public void AmmoBoxFillsTheReserveUpToMaxBullets()
    {
        GameObject box = Thing("AmmoBox");
        box.AddComponent<AmmoBox>();
        Host.Frame();
        // From 60 the box fills the reserve only to 64, and the box is removed.
        jhony.bullets = 60;
        Trigger(box, "Enter");
        Host.Frame();
        Assert.Equal(64, jhony.bullets);
        Assert.True(box == null);

        // At 64 a second box is left untouched.
        box = Thing("AmmoBox");
        box.AddComponent<AmmoBox>();
        Trigger(box, "Enter");
        Host.Frame();
        Assert.True(box != null);
    }

    [Fact]
    public void ChestOpensWithItsRewardOnceAndCloses()
    {
        GameObject go = Thing("Chest", 3);
        var chest = go.AddComponent<Chest>();
        chest.interactPanel = new GameObject("InteractPanel");
        chest.interactPanel.SetActive(false);
        chest.chestAnimations = go.AddComponent<Animator>();
        chest.rewardSpawn = go.transform;
        chest.chestReward = new[] { Host.Prefab(new GameObject("Other")), Host.Prefab(new GameObject("Reward")) };
        // Seeding Random fixes which of the two rewards the chest picks, so "Reward" is the one
        // expected.
        Random.InitState(0);
        Host.Frame();
        Trigger(go, "Enter");
        Assert.True(chest.interactPanel.activeSelf);
        // Return while in range opens the chest and spawns the reward at rewardSpawn.
        Trigger(go, "Stay");
        Tap(KeyCode.Return);
        Assert.True(chest.chestAnimations.GetBool("IsOpen"));
        Assert.Equal(go.transform.position, Named("Reward(Clone)").Single().transform.position);
        // Further presses toggle the lid, yet the reward spawns only once.
        Tap(KeyCode.Return);
        Assert.False(chest.chestAnimations.GetBool("IsOpen"));
        Tap(KeyCode.Return);
        Assert.True(chest.chestAnimations.GetBool("IsOpen"));
        Assert.Single(Named("Reward(Clone)"));
        // Once jhony leaves, the panel hides and Return no longer changes the lid.
        Trigger(go, "Exit");
        Assert.False(chest.interactPanel.activeSelf);
        Tap(KeyCode.Return);
        Assert.True(chest.chestAnimations.GetBool("IsOpen"));
    }

    [Fact]
    public void DestructibleObjectFallsOnTheNthHitFromAnySource()
    {
        GameObject crate = Thing("Crate", 0, 2);
        // Layer 6 and three hits make the crate breakable by bullets, melee boxes and chasing
        // enemies alike.
        crate.layer = 6;
        crate.AddComponent<DestructibleObject>().hitsBeforeDestroy = 3;
        EnemyBasics enemy = Enemy("Grunt", 0, 4);
        enemy.gameObject.AddComponent<EnemyMovementChase>();
        enemy.gameObject.AddComponent<EnemyAttackMelee>();
        Host.Frame();
        Tap(KeyCode.J);
        GameObject bullet = Named("PlayerBullet(Clone)")[0];
        Collide(bullet, "Enter", crate);
        Tap(KeyCode.N);
        Collide(Named("MeleeHitBox(Clone)")[0], "Enter", crate);
        // After a bullet and a melee hit the crate still stands, and the bullet is gone.
        Host.Frame();
        Assert.True(crate != null && bullet == null);
        // The enemy's contact is the third hit, which brings the crate down.
        Collide(enemy.gameObject, "Stay", crate);
        Host.Frame();
        Assert.True(crate == null);
    }

    [Fact]
    public void VictorySpinsShowsThePanelAndLeadsToTheStartScreen()
    {
        GameObject go = Thing("Victory");
        var victory = go.AddComponent<Victory>();
        victory.victoryPanel = new GameObject("VictoryPanel");
        // One second spins the object to 50 degrees while the panel stays hidden.
        Host.Frame(1);
        Assert.False(victory.victoryPanel.activeSelf);
        Assert.Equal(50, Angle(go.transform), 2);
        // Touching it shows the victory panel and removes the object.
        Trigger(go, "Enter");
        Host.Frame();
        Assert.True(victory.victoryPanel.activeSelf);
        Assert.True(go == null);
        victory.BackToMainMenu();
        Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CastleDoorLoadsTheBossFight()
    {
        Host.Frame();
        // Hitting an object named "castle door" loads BossFight and empties the whole scene, jhony
        // included.
        Collide(jhony.gameObject, "Enter", new GameObject("castle door"));
        Host.Frame();
        Assert.Equal("BossFight", SceneManager.GetActiveScene().name);
        Assert.True(jhony == null);
        Assert.Empty(Host.scene);
    }

    [Fact]
    public void InstaDestroyIsGoneAfterItsFirstFrame()
    {
        // InstaDestroy removes its object within the first frame.
        var go = new GameObject("Flash");
        go.AddComponent<InstaDestroy>();
        Host.Frame();
        Assert.True(go == null);
    }
}

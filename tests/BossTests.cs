/*
 * Exercises the dialogue and checkpoint talker, the fake boss handover, the boss's wandering,
 * summons, escapes and close combat, the black hole and the camera on the stub engine. Each test
 * builds only the objects it needs beside the jhony inherited from SceneTest, lets Host.Frame run
 * Awake and Start, then fires trigger, collision and key events through base-class helpers and
 * steps time with Host.Frame, whose frames last 0.02 s unless given seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : SceneTest
{
    TalkToTarget Talker(string name, float x, string area, float wordSpeed, params string[] lines)
    {
        // The panel, box and text are fresh top-level objects, not children of the talker, so
        // their own activeSelf alone decides what the tests read.
        var talk = Thing(name, x).AddComponent<TalkToTarget>();
        talk.target = jhony.transform;
        talk.interactPanel = new GameObject("InteractPanel");
        talk.dialogueBox = new GameObject("DialogueBox");
        talk.dialogueText = new GameObject("DialogueText").AddComponent<Text>();
        talk.dialogue = lines;
        talk.wordSpeed = wordSpeed;
        talk.areaPosition = area;
        return talk;
    }

    // The boss as the BossFight scene holds it, woken as FakeBoss wakes it.
    (EnemyBasics, Boss, BossCloseCombat) WokenBoss()
    {
        EnemyBasics enemy = Enemy("Boss", 100, 2);
        enemy.maxHp = 500;
        var boss = enemy.gameObject.AddComponent<Boss>();
        // Both templates leave Host.scene, so lookups by name see only the copies, which
        // Instantiate names with (Clone).
        boss.blackholePrefab = Host.Prefab(new GameObject("BlackHole"));
        boss.summonPrefab = Host.Prefab(new GameObject("Minion"));
        boss.summonSpawn = Points(Vector3.zero, Vector3.zero, Vector3.zero);
        // The escape points lie at x 50, 60 and 70; BossEscapesInTurnAndHealsEachHundredHpLost
        // expects them used in this order.
        boss.escapePositions = Points(new Vector3(50, 0), new Vector3(60, 0), new Vector3(70, 0));
        var close = new GameObject("CloseCombat");
        close.transform.SetParent(enemy.transform);
        close.transform.position = enemy.transform.position;
        Host.Frame();
        boss.Starto();
        Host.Frame();
        // BossCloseCombat is added after both frames, so its Awake and Start wait for the next
        // Host.Frame; CloseCombatHurtsJhonyAndMayTeleportOrLunge sends it a collision before any.
        return (enemy, boss, close.AddComponent<BossCloseCombat>());
    }

    [Fact]
    public void DialogueTypesLineByLineAndCheckpointsMoveTheSpawn()
    {
        TalkToTarget talk = Talker("Guide", 5, "Forest", 0.1f, "Hello", "Bye");
        Host.Frame();
        Assert.False(talk.dialogueBox.activeSelf);
        Trigger(talk.gameObject, "Enter");
        Assert.True(talk.interactPanel.activeSelf);
        Tap(KeyCode.Return);
        Assert.Equal("H", talk.dialogueText.text);
        // Five default frames of 0.02 s add up to one 0.1 s wordSpeed, and one more letter is
        // expected.
        Frames(5);
        Assert.Equal("He", talk.dialogueText.text);
        Tap(KeyCode.Return);
        Assert.Equal("Hello", talk.dialogueText.text);
        Tap(KeyCode.Return);
        Frames(10);
        Assert.Equal("Bye", talk.dialogueText.text);
        Tap(KeyCode.Return);
        Assert.False(talk.dialogueBox.activeSelf);
        Assert.Equal("", talk.dialogueText.text);
        Assert.True(talk.dialogueHasFinished);

        Tap(KeyCode.C);
        // Two Stay events after a single C press must still set the checkpoint only once, as the
        // single setCheckpointSound shows.
        Trigger(talk.gameObject, "Stay");
        Trigger(talk.gameObject, "Stay");
        Assert.Equal(180, System.Math.Abs(Angle(talk.transform)), 2);
        Assert.Equal(1, jhony.currentSpawnIndex);
        Assert.Single(jhony.audioSource.played, jhony.setCheckpointSound);
        talk.areaPosition = "Boss";
        Tap(KeyCode.C);
        Trigger(talk.gameObject, "Stay");
        Assert.Equal(1, jhony.currentSpawnIndex);

        Tap(KeyCode.Return);
        Trigger(talk.gameObject, "Exit");
        Assert.False(talk.dialogueBox.activeSelf || talk.interactPanel.activeSelf);
    }

    [Fact]
    public void FinishedFakeBossDialogueWakesTheBoss()
    {
        EnemyBasics boss = Enemy("Boss", 100, 2);
        boss.maxHp = 500;
        boss.gameObject.AddComponent<Boss>();
        GameObject detector = Thing("CutSceneDetector");
        TalkToTarget talk = Talker("FakeBoss", 60, "", 0, "Hm");
        var fake = talk.gameObject.AddComponent<FakeBoss>();
        fake.bossPrefab = boss.gameObject;
        fake.cutSceneDetector = detector;
        Host.Frame();
        Assert.False(boss.gameObject.activeSelf);
        Trigger(talk.gameObject, "Enter");
        Tap(KeyCode.Return);
        Host.Frame();
        Tap(KeyCode.Return);
        // Comparing with null works on destroyed objects because the stub's == treats them as
        // null.
        Assert.True(fake == null && detector == null);
        Assert.True(boss.gameObject.activeSelf);
        Host.Frame();
        Assert.Equal(500, boss.hp);
    }

    [Fact]
    public void BossWandersStaysInItsRoomAndTurnsFromWalls()
    {
        var (enemy, boss, _) = WokenBoss();
        boss.direction = new Vector3(1, 0);
        // One 1 s frame is expected to move the boss from (100, 2) by 3 units along its direction.
        Host.Frame(1);
        Assert.Equal(new Vector3(103, 2), enemy.transform.position);
        Assert.True(enemy.EnemyAnimations.GetBool("IsMoving"));
        enemy.transform.position = new Vector3(190, 0);
        Host.Frame();
        Assert.Equal(100.06f, enemy.transform.position.x, 3);
        GameObject wall = Thing("Wall", 110, 2);
        wall.layer = 10;
        Collide(enemy.gameObject, "Enter", wall);
        Assert.Equal(new Vector3(-1, 0), boss.direction);
    }

    [Fact]
    public void BossSummonsBlackHolesAndMinions()
    {
        var (enemy, boss, close) = WokenBoss();
        boss.direction = new Vector3(1, 0);
        Trigger(enemy.gameObject, "Enter");
        Host.Frame(1);
        for (int i = 0; i < 3; i++) Trigger(enemy.gameObject, "Stay");
        Assert.Equal(new Vector3(100, 2), enemy.transform.position);
        Assert.Equal(Mathf.Atan2(-2, -100) * Mathf.Rad2Deg, Angle(enemy.transform), 2);
        Assert.Empty(Named("BlackHole(Clone)"));
        Trigger(enemy.gameObject, "Stay");
        // (50, 1) is halfway from the boss at (100, 2) to Jhony at the origin, the line along
        // which the angle Atan2(-2, -100) in degrees also points.
        Assert.Equal(new Vector3(50, 1), Named("BlackHole(Clone)").Single().transform.position);
        Assert.Same(enemy.attackSound, enemy.audioSource.played.Single());
        Assert.True(enemy.EnemyAnimations.GetBool("Summon"));
        close.onCloseRange = true;
        for (int i = 0; i < 5; i++) Trigger(enemy.gameObject, "Stay");
        Assert.Single(Named("BlackHole(Clone)"));
        Assert.Equal(2, enemy.audioSource.played.Count);

        for (int i = 0; i < 3; i++) Trigger(enemy.gameObject, "Exit");
        Host.Frame();
        Assert.Empty(Named("Minion(Clone)"));
        // Only the fourth Exit is expected to summon, three minions at once; after 10 s three more
        // come, and then none.
        Trigger(enemy.gameObject, "Exit");
        Host.Frame();
        Assert.Equal(3, Named("Minion(Clone)").Length);
        Host.Frame(10);
        Assert.Equal(6, Named("Minion(Clone)").Length);
        Host.Frame(10);
        Assert.Equal(6, Named("Minion(Clone)").Length);
    }

    [Fact]
    public void BossEscapesInTurnAndHealsEachHundredHpLost()
    {
        var (enemy, boss, _) = WokenBoss();
        foreach (int i in new[] { 0, 1, 2, 0 })
        {
            float hp = enemy.hp;
            enemy.GetDamage(99);
            Host.Frame();
            Assert.Equal(hp - 99, enemy.hp);
            enemy.GetDamage(1);
            Host.Frame();
            Assert.Equal(boss.escapePositions[i].position, enemy.transform.position);
            // Damage of 99 alone must not start an escape, while the 1 more that completes 100
            // does; each round is expected to lose 100 and heal 15 back, a net 85, so four rounds
            // cost 340 HP.
            Assert.Equal(hp - 100 + 15, enemy.hp);
        }
        // 12 is three, the number of summon points, times the four escapes.
        Assert.Equal(12, Named("Minion(Clone)").Length);
    }

    [Fact]
    public void CloseCombatHurtsJhonyAndMayTeleportOrLunge()
    {
        var (enemy, boss, close) = WokenBoss();
        Collide(close.gameObject, "Stay");
        Assert.Equal(80, jhony.hp);
        Assert.True(jhony.playerRigidbody2D.velocity.x < 0);
        Trigger(close.gameObject, "Exit");
        Assert.False(close.onCloseRange);
        // A fixed seed makes the loop's random outcomes the same on every run; the loop ends at
        // the first Stay that moves the boss or gives it velocity, or after 1000.
        Random.InitState(7);
        for (int i = 0; i < 1000 && enemy.transform.position.Equals(new Vector3(100, 2)) && enemy.enemyRigidBody.velocity.magnitude == 0; i++)
        {
            Trigger(close.gameObject, "Stay");
        }
        Assert.True(close.onCloseRange);
        Vector3 moved = enemy.transform.position - new Vector3(100, 2);
        Vector2 lunge = enemy.enemyRigidBody.velocity;
        // Either a teleport of up to 10 units on each axis or a lunge faster than 99 toward
        // negative x passes.
        Assert.True(moved.magnitude > 0 && System.Math.Abs(moved.x) <= 10 && System.Math.Abs(moved.y) <= 10 || lunge.x < -99);
    }

    [Fact]
    public void BlackHoleSpinsPullsAndExplodes()
    {
        GameObject hole = Thing("BlackHole", 3);
        hole.AddComponent<Rigidbody2D>();
        hole.AddComponent<EnemyBlackHoleAttack>();
        GameObject left = Thing("BlackHole", -3);
        left.AddComponent<EnemyBlackHoleAttack>();
        GameObject crate = Thing("Crate", 5);
        crate.AddComponent<Rigidbody2D>();
        GameObject boss = Thing("Boss", 4);
        boss.AddComponent<Rigidbody2D>();
        Host.Frame();
        // 40° in one 0.02 s frame is a spin of 2000° per second.
        Assert.Equal(40, Angle(hole.transform), 2);
        Trigger(hole, "Stay");
        Trigger(hole, "Stay");
        // Two Stays on the hole at x 3 are expected to pull Jhony, at the origin, toward positive
        // x.
        Assert.True(jhony.playerRigidbody2D.velocity.x > 0);
        Trigger(left, "Stay");
        Trigger(left, "Exit");
        Host.Frame(1);
        Assert.Equal(50, jhony.hp);
        Assert.True(crate.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.Equal(0, boss.GetComponent<Rigidbody2D>().velocity.magnitude);
        Assert.Equal(0, hole.GetComponent<Rigidbody2D>().velocity.magnitude);
        Assert.True(hole == null && left == null);
    }

    [Fact]
    public void CameraFollowsJhonyTheCorridorAndTheCutscene()
    {
        var cam = new GameObject("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        var camera = cam.AddComponent<Camera>();
        var controller = cam.AddComponent<CameraController>();
        controller.target = jhony.transform;
        controller.offset = 5;
        controller.fakeBoss = Thing("FakeBoss", 100);
        controller.cutSceneDetector = Thing("CutScene");
        controller.cutSceneDetector.AddComponent<CutSceneDetector>();
        controller.corridorDetector = Thing("Corridor");
        controller.corridorDetector.AddComponent<CorridorDetector>();
        controller.clouds = new[] { new GameObject("Cloud"), new GameObject("Cloud") };
        foreach (GameObject cloud in controller.clouds) cloud.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.025f);

        Host.Frame();
        // Camera x is Jhony's 0 plus offset 5; z -10 is kept from the setup.
        Assert.Equal(new Vector3(5, 0, -10), cam.transform.position);
        Assert.Equal(3, camera.orthographicSize, 3);
        Assert.Equal(1.1f, controller.clouds[0].transform.localScale.x, 3);
        Assert.Equal(1, controller.clouds[1].transform.localScale.x);
        Trigger(controller.corridorDetector, "Enter");
        Host.Frame();
        Assert.Equal(new Vector3(5, 0, -10), cam.transform.position);
        Trigger(controller.cutSceneDetector, "Stay");
        Host.Frame();
        // During the cutscene the camera is expected at (80, 2), short of the fake boss at x 100,
        // with a wider view of 6.73.
        Assert.Equal(new Vector3(80, 2, -10), cam.transform.position);
        Assert.Equal(6.73f, camera.orthographicSize, 3);
        Host.Frame();
        Object.Destroy(controller.fakeBoss);
        Object.Destroy(controller.cutSceneDetector);
        // The Destroy calls only queue; the objects go in this frame's destroy pass after Update
        // and LateUpdate, so the controller still sees them during it.
        Host.Frame();
        Assert.True(controller.clouds[0] == null);
        Assert.Equal(1.2f, controller.clouds[1].transform.localScale.x, 3);
        Host.Frame();
        Assert.Equal(new Vector3(0, 2, -10), cam.transform.position);
        Trigger(controller.corridorDetector, "Exit");
        Host.Frame();
        Assert.Equal(new Vector3(5, 0, -10), cam.transform.position);
        Host.Frame();
        Assert.True(controller.clouds[1] == null);
    }
}

/*
 * Sets up the scene tests: the constructor resets Host, clears the static pause flag, loads Level1
 * and builds Jhony, in that order. Helpers then step frames, tap keys, send physics messages and
 * build bare objects, waypoints, clips and enemies. Host state is static and shared, which is why
 * the assembly attribute turns off parallel test runs.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean Level1 with Jhony built as the start builds him.
public abstract class SceneTest
{
    protected readonly Jhony jhony;

    protected SceneTest()
    {
        Host.Reset();
        // The flag is static, so a pause left by an earlier test would carry over without this
        // reset.
        Level1Manager.isGamePaused = false;
        SceneManager.LoadScene("Level1");
        jhony = Level1.Build();
    }

    protected Level1Manager Manager => jhony.mainCanvas.GetComponent<Level1Manager>();

    /// <summary>
    /// A count of zero or less runs no frame; at the default step, Frames(50) advances one second.
    /// </summary>
    protected static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    /// <summary>
    /// The key is held for exactly one frame, and its release is seen only on whatever frame the
    /// test runs next.
    /// </summary>
    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
    }

    // Sends OnTriggerEnter2D, OnTriggerStay2D or OnTriggerExit2D ("Enter", "Stay", "Exit") from other, Jhony by default.
    protected void Trigger(GameObject go, string phase, GameObject other = null) =>
        go.SendMessage("OnTrigger" + phase + "2D", (other ?? jhony.gameObject).GetComponent<Collider2D>());

    // Sends OnCollisionEnter2D, OnCollisionStay2D or OnCollisionExit2D from other, Jhony by default.
    protected void Collide(GameObject go, string phase, GameObject other = null) =>
        go.SendMessage("OnCollision" + phase + "2D", new Collision2D(other ?? jhony.gameObject));

    protected static GameObject Thing(string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.AddComponent<Collider2D>();
        go.transform.position = new Vector3(x, y);
        return go;
    }

    protected static Transform[] Points(params Vector3[] points) =>
        points.Select(p => { var t = new GameObject("Point").transform; t.position = p; return t; }).ToArray();

    protected static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Returns an empty array when no object in the Host scene has the name.
    /// </summary>
    protected static GameObject[] Named(string name) => Host.scene.Where(go => go.name == name).ToArray();

    /// <summary>
    /// Gives the z rotation in degrees in (-180, 180]; for example, a right vector of (0, 1) gives
    /// 90.
    /// </summary>
    protected static float Angle(Transform t) => Mathf.Atan2(t.right.y, t.right.x) * Mathf.Rad2Deg;

    /// <summary>
    /// Reaches private fields too; a field name that doesn't exist makes GetField return null, so
    /// SetValue throws.
    /// </summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    // An enemy on layer 9 with EnemyBasics aimed at Jhony, as the enemy prefabs are built.
    protected EnemyBasics Enemy(string name, float x = 0, float y = 0, GameObject bulletPrefab = null)
    {
        GameObject go = Thing(name, x, y);
        go.layer = 9;
        var enemy = go.AddComponent<EnemyBasics>();
        enemy.target = jhony.transform;
        enemy.enemyRigidBody = go.AddComponent<Rigidbody2D>();
        enemy.EnemyAnimations = go.AddComponent<Animator>();
        enemy.audioSource = go.AddComponent<AudioSource>();
        enemy.attackSound = Clip("attack");
        enemy.bulletPrefab = bulletPrefab;
        enemy.bulletSpawn = new GameObject("Muzzle").transform;
        // The muzzle is parented at the enemy's centre, so it moves with the enemy.
        enemy.bulletSpawn.SetParent(go.transform);
        enemy.bulletSpawn.position = go.transform.position;
        enemy.lootRewards = new[] { Host.Prefab(new GameObject("HpPotion")), Host.Prefab(new GameObject("AmmoBox")) };
        enemy.lootDropSpawn = go.transform;
        return enemy;
    }
}

// Builds what the Level1 scene holds for the player to play, as Unity's scene would: Jhony and the
// main canvas with its HUD. The start and the tests both build it here.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates the canvas with its Level1Manager first, since Jhony keeps a reference to it, then
/// Jhony's components, clips and stats, the bullet and melee templates, four spawn points and the
/// HUD under the canvas. Every GameObject joins Host.scene when it is constructed, and Host.Prefab
/// takes the two templates back out. No Awake or Start runs here; they wait for the caller's first
/// Host.Frame.
/// </summary>
public static class Level1
{
    public static Jhony Build()
    {
        var canvas = new GameObject("MainCanvas");
        var manager = canvas.AddComponent<Level1Manager>();
        manager.pausePanel = Child("PausePanel", canvas);
        manager.deadSign = Child("DeadSign", canvas);
        manager.pistolImage = Child("PistolImage", canvas);
        manager.miniImage = Child("MiniImage", canvas);
        // Program.cs reads MiniImage.activeSelf to print the weapon, so hiding it here makes the
        // first frame report Pistol.
        manager.miniImage.SetActive(false);
        manager.buttons = new[] { Child("Resume", canvas), Child("Restart", canvas), Child("MainMenu", canvas), Child("Back", canvas) };
        manager.buttons[3].SetActive(false);
        manager.controls = Child("Controls", canvas);
        manager.controls.SetActive(false);

        var go = new GameObject("Jhony");
        go.AddComponent<Collider2D>();
        var jhony = go.AddComponent<Jhony>();
        jhony.mainCanvas = canvas;
        jhony.playerRigidbody2D = go.AddComponent<Rigidbody2D>();
        // In the stub's physics a drag of 10 scales velocity by 1 / (1 + 10 × 0.02) = 1/1.2 each
        // default frame, so about a sixth of it is lost per frame.
        jhony.playerRigidbody2D.drag = 10;
        jhony.playerAnimations = go.AddComponent<Animator>();
        jhony.audioSource = go.AddComponent<AudioSource>();
        jhony.backgroundAudioSource = go.AddComponent<AudioSource>();
        jhony.superAudioSource = go.AddComponent<AudioSource>();
        jhony.footstepsSound = Clip("footsteps");
        jhony.shootSound = Clip("shoot");
        jhony.reloadSound = Clip("reload");
        jhony.hurtSound = Clip("hurt");
        jhony.healSound = Clip("heal");
        jhony.dashSound = Clip("dash");
        jhony.pickupPotionSound = Clip("pickupPotion");
        jhony.drinkPotion = Clip("drinkPotion");
        jhony.setCheckpointSound = Clip("setCheckpoint");
        jhony.lives = 3;
        jhony.superHitDamage = 30;
        jhony.superHitForce = 20;

        jhony.bulletSpawn = Child("BulletSpawn", go).transform;
        jhony.bulletSpawn.position = new Vector3(0, 1, 0);
        // A 90° turn about z maps the local right axis (1, 0, 0) onto (0, 1, 0), so BulletSpawn's
        // right points up.
        jhony.bulletSpawn.rotation = Quaternion.AngleAxis(90, Vector3.forward);

        var bullet = new GameObject("PlayerBullet");
        bullet.AddComponent<Collider2D>();
        bullet.AddComponent<PlayerBullet>();
        // Host.Prefab pulls the template out of Host.scene, so it gets no Awake, Start or Update
        // and OverlapCircleAll never finds it; only Instantiate copies join the scene.
        jhony.bulletPrefab = Host.Prefab(bullet);

        var melee = new GameObject("MeleeHitBox");
        melee.AddComponent<Collider2D>();
        var hitBox = melee.AddComponent<PlayerMeleeHitBox>();
        // Instantiate remaps this reference, so each copy's hit box plays through its own copied
        // AudioSource.
        hitBox.audioSource = melee.AddComponent<AudioSource>();
        hitBox.hit = Clip("meleeHit");
        hitBox.noHit = Clip("meleeMiss");
        hitBox.damage = 20;
        hitBox.force = 10;
        jhony.meleeHitPrefab = Host.Prefab(melee);

        jhony.spawn = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            jhony.spawn[i] = new GameObject("Spawn" + i).transform;
            // Spawn i sits at x = 50 · i: 0, 50, 100 and 150.
            jhony.spawn[i].position = new Vector3(i * 50, 0, 0);
        }

        var hud = Child("Hud", canvas);
        jhony.livesCounter = Child("Lives", hud).AddComponent<Text>();
        jhony.streakText = Child("Streak", hud).AddComponent<Text>();
        jhony.hpPotionsCounter = Child("HpPotions", hud).AddComponent<Text>();
        jhony.hidingPotionsCounter = Child("HidingPotions", hud).AddComponent<Text>();
        jhony.bulletsInPistolCounter = Child("PistolBullets", hud).AddComponent<Text>();
        jhony.bulletsInMiniCounter = Child("MiniBullets", hud).AddComponent<Text>();
        jhony.hpBar = Child("HpBar", hud).AddComponent<Slider>();
        jhony.energyBar = Child("EnergyBar", hud).AddComponent<Slider>();
        jhony.energyColor = Child("EnergyColor", hud);
        Child("Fill", jhony.energyColor).AddComponent<Image>();
        return jhony;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}

/*
 * Drives the player character. Each frame it reads input for moving, rotating, dashing, shooting,
 * reloading, switching weapons, melee and drinking potions. It keeps HP, energy, lives, ammo,
 * streak and potion counts mirrored on UI sliders and texts. Update handles input and counters,
 * while FixedUpdate applies physics forces and clamps HP and energy. Other scripts reach it
 * through GetDamage, Heal, FillAmmo, SetSpawnLocation and direct writes to `lives`. When HP
 * reaches zero, Die either reruns Start to respawn at the current checkpoint or freezes time and
 * shows Level1Manager's dead sign and pause panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Jhony : MonoBehaviour
{
    public GameObject mainCanvas;
    /// <summary>
    /// Indexed by `currentSpawnIndex`. SetSpawnLocation can assign 0 to 3, so the boss checkpoint
    /// needs at least four entries.
    /// </summary>
    public Transform[] spawn;
    public int currentSpawnIndex;

    public Animator playerAnimations;
    public AudioSource audioSource;
    public AudioSource backgroundAudioSource;
    public AudioSource superAudioSource;
    public AudioClip footstepsSound;
    public AudioClip shootSound;
    public AudioClip reloadSound;
    public AudioClip hurtSound;
    public AudioClip healSound;
    public AudioClip dashSound;
    public AudioClip pickupPotionSound;
    public AudioClip drinkPotion;
    public AudioClip setCheckpointSound;

    public int maxLives = 3;
    public int lives;
    public Text livesCounter;

    public float maxHp = 100;
    public float hp;
    public Slider hpBar;

    public float maxEnergy = 50;
    public float energy;
    public Slider energyBar;
    public GameObject energyColor;

    /// <summary>
    /// At 10 or more, ManageSuper starts super mode. Die and the end of Super both reset it to 0.
    /// </summary>
    public int superStreak;
    public bool isSuper;
    public Text streakText;
    public int superHitDamage;
    public int superHitForce;

    public int hpPotions;
    public Text hpPotionsCounter;

    public int hidingPotions;
    public int hidingPotionDuration = 10;
    public bool isPlayerHidden;
    /// <summary>
    /// Counts hiding potions still running, so overlapping potions keep the player hidden until the
    /// last one expires.
    /// </summary>
    private int hidingPotionsActive;
    public Text hidingPotionsCounter;

    /// <summary>
    /// Seconds since the last melee, grown in FixedUpdate. A melee needs more than 0.5.
    /// </summary>
    public float stamina = 1;
    public float maxBullets = 64;
    public float bullets;
    /// <summary>
    /// Per-weapon magazine sizes and contents. `bullets` is the shared reserve that both reloads
    /// draw from.
    /// </summary>
    private float maxBulletsInPistol = 8;
    private float bulletsInPistol = 8;
    private float maxBulletsInMini = 32;
    private float bulletsInMini = 32;
    public Text bulletsInPistolCounter;
    public Text bulletsInMiniCounter;
    public float fullAutoFireRate = 0.1f;
    private float fireRateTimer;

    public float speed = 10;
    public float rotationalSpeed = 5;
    private float moveForce = 50;
    private float stepTimer;
    private float stepTime = 0.5f;

    public float dashForce = 100;

    public Rigidbody2D playerRigidbody2D;
    public Transform bulletSpawn;
    public GameObject meleeHitPrefab;
    public GameObject bulletPrefab;

    /// <summary>
    /// Sets the loop count in SwitchWeapon.
    /// </summary>
    private float weaponAmount = 2;
    private string equippedWeapon = "Pistol";
    public Vector3 VectorToCollision;

    private void Awake()
    {
        // Runs before any Start so the background track, not the super track, is audible from the
        // first frame.
        MuteSuperAudio();
    }

    private void Start()
    {
        // Start is also called from Die on respawn, so it restores time scale, stats and position
        // and reloads a fixed kit: 16 in reserve, a full pistol and an empty mini.
        Time.timeScale = 1;

        mainCanvas.gameObject.GetComponent<Level1Manager>().deadSign.SetActive(false);
        isSuper = false;
        hp = maxHp;
        energy = maxEnergy;
        transform.position = spawn[currentSpawnIndex].position;
        // Primes the timer so the first mini shot is not delayed.
        fireRateTimer = fullAutoFireRate;
        equippedWeapon = "Pistol";
        bullets = 16;
        bulletsInPistol = maxBulletsInPistol;
        bulletsInMini = 0;
    }

    private void Update()
    {
        fireRateTimer += Time.deltaTime;
        ManageLives();
        ManageSuper();
        ManagePotions();
        ManageBullets();
        Dash();
        DrinkPotion();
        MeleeAttack();
        Shoot();
        SwitchWeapon();
        Reload();
       
        // Checked after input handling, so damage taken anywhere this frame triggers death in the
        // same frame.
        if (hp <= 0)
        {
            Die();
        }
    }

    private void FixedUpdate()
    {
        Move();
        Rotate();
        ManageHp();
        ManageEnergy();
        // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so stamina still counts
        // seconds.
        stamina += Time.deltaTime;
    }

    private void PrintStat(string statname, float stat)
    {
        print(statname + " is: " + stat);
    }

    /// <summary>
    /// Unrecognised names keep the current index, but the checkpoint sound still plays.
    /// </summary>
    public void SetSpawnLocation(string location)
    {
        audioSource.PlayOneShot(setCheckpointSound);

        if (location == "Intro")
        {
            currentSpawnIndex = 0;
        }

        if (location == "Forest")
        {
            currentSpawnIndex = 1;
        }

        if (location == "Fountain")
        {
            currentSpawnIndex = 2;
        }

        if (location == "Boss")
        {
            currentSpawnIndex = 3;
        }
    }

    /// <summary>
    /// Clamps before updating the bar. For example, 95 HP healed by 15 gives 110, which is clamped
    /// to 100, so the bar shows 1.
    /// </summary>
    public void Heal(int amount)
    {
        hp += amount;
        audioSource.PlayOneShot(healSound);
        if (hp > maxHp)
        {
            hp = maxHp;
        }
        UpdateHpBar(hp / maxHp);
        PrintStat("HP", hp);
    }

    public void GetHit(Vector3 dir)
    {
        // Applies an impulse opposite to `dir`, scaled by 10.
        playerRigidbody2D.AddForce(dir *-10, ForceMode2D.Impulse);
    }

    /// <summary>
    /// HP is not clamped here. Update sees hp &lt;= 0 and calls Die.
    /// </summary>
    public void GetDamage(float amount)
    {
        audioSource.PlayOneShot(hurtSound);
        hp -= amount;
        PrintStat("HP", hp);
    }
    
    public void FillAmmo(float amount)
    {
        bullets += amount;
        if (bullets > maxBullets)
        {
            bullets = maxBullets;
        }
    }

    private void Die()
    {
        superStreak = 0;
        // With 1 life left, a death drops to 0 and respawns. The next death with 0 lives ends the
        // game.
        if (lives > 0)
        {
            lives -= 1;
            Start();
        }
        else
        {
            // Stopping time freezes physics, scaled timers and WaitForSeconds until a
            // Level1Manager action sets the time scale back to 1.
            Time.timeScale = 0;
            mainCanvas.gameObject.GetComponent<Level1Manager>().deadSign.SetActive(true);
            mainCanvas.gameObject.GetComponent<Level1Manager>().pausePanel.SetActive(true);
        }
    }

    private void ManageLives()
    {
        if (lives > maxLives)
        {
            lives = maxLives;
        }
        livesCounter.text = "x" + lives.ToString();
    }
   
    private void ManageHp()
    {
        if (hp > maxHp)
        {
            hp = maxHp;
        }
        UpdateHpBar(hp / maxHp);
    }
    
    private void UpdateHpBar(float newValue)
    {
        hpBar.value = newValue;
    }
    
    /// <summary>
    /// Clamps to 0 through `maxEnergy`, refreshes the bar, then regains 0.1 per physics step. The
    /// value can sit 0.1 over the maximum until the next step clamps it.
    /// </summary>
    private void ManageEnergy()
    {
        if (energy > maxEnergy)
        {
            energy = maxEnergy;
        }
        if (energy < 0)
        {
            energy = 0;
        }
        if (!isSuper)
        {
            energyColor.gameObject.GetComponentInChildren<Image>().color = new Color(0, 0, 255, 1);
        }
               
        UpdateEnergyBar(energy / maxEnergy);
       
            energy += 0.1f;
    }
    
    private void UpdateEnergyBar(float newValue)
    {
        energyBar.value = newValue;
    }

    private void ManageSuper()
    {
        streakText.text = "STREAK: " + superStreak.ToString();
        // The `!isSuper` check stops a new coroutine from starting every frame while the streak
        // stays at 10 or more.
        if (superStreak >= 10 && !isSuper)
        {
            StartCoroutine(Super());
        }
    }
    
    private void ManagePotions()
    {
        hpPotionsCounter.text = "x" + hpPotions.ToString();
        hidingPotionsCounter.text = "x" + hidingPotions.ToString();
    }
    
    private void ManageBullets()
    {
        bulletsInPistolCounter.text = bulletsInPistol.ToString() + "|" + bullets.ToString();
        bulletsInMiniCounter.text = bulletsInMini.ToString() + "|" + bullets.ToString();
    }

    /// <summary>
    /// Lasts 20 seconds of scaled time, so pausing also pauses the super countdown. Both the audio
    /// swap and the energy bar colour are undone at the end.
    /// </summary>
    private IEnumerator Super()
    {
        isSuper = true;
        UnMuteSuperAudio();
        energyColor.gameObject.GetComponentInChildren<Image>().color = new Color(1, 180 / 255f, 0, 1);
        yield return new WaitForSeconds(20);
      
        MuteSuperAudio();
        energyColor.gameObject.GetComponentInChildren<Image>().color = new Color(0, 0, 255, 1);
        isSuper = false;
        superStreak = 0;

    }

    private void MeleeAttack()
    {
        // GetKeyDown allows one swing per press, and resetting stamina enforces half a second
        // between swings.
        if (stamina > 0.5f && Input.GetKeyDown(KeyCode.N))
        {
            playerAnimations.SetTrigger("SwordAttack");
            Instantiate(meleeHitPrefab, bulletSpawn.position, bulletSpawn.rotation);
            stamina = 0;
        }
    }

    private void Shoot()
    {
        // The pistol fires once per key press.
        if (equippedWeapon == "Pistol")
        {
            if (Input.GetKeyDown(KeyCode.J))
            {
                ShootPistol();
                playerAnimations.SetBool("IsShooting", true);
            }
            else
            {
                playerAnimations.SetBool("IsShooting", false);
            }
        }

        // The mini fires while J is held, gated by `fireRateTimer`. At the default 0.1 that is up
        // to 10 shots per second.
        if (equippedWeapon == "Mini" && fireRateTimer >= fullAutoFireRate)
        {
            if (Input.GetKey(KeyCode.J))
            {
                ShootMini();
                playerAnimations.SetBool("IsShooting", true);
            }
            else
            {
                playerAnimations.SetBool("IsShooting", false);
            }
        }
    }
   
    private void ShootPistol()
    {
        if (bulletsInPistol > 0)
        {
            Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
            bulletsInPistol -= 1;
            audioSource.PlayOneShot(shootSound);
        }

        // Firing on an empty magazine prints the reload prompt. The count dips to -1 and the clamp
        // below returns it to 0.
        if (bulletsInPistol == 0)
        {
            print("Reload pistol!");
            bulletsInPistol -= 1;
        }

        if (bulletsInPistol < 0)
        {
            bulletsInPistol = 0;
        }

    }
    
    private void ShootMini()
    {
        if (bulletsInMini > 0)
        {
            Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
            bulletsInMini -= 1;
            audioSource.PlayOneShot(shootSound);
        }

        if (bulletsInMini == 0)
        {
            print("Reload mini!");
            bulletsInMini -= 1;
        }

        if (bulletsInMini < 0)
        {
            bulletsInMini = 0;
        }

        // Resets the timer even when the magazine is empty, so dry firing is rate-limited too.
        fireRateTimer = 0;
    }

    private void Reload()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // A reload needs any reserve at all. Partial refills are handled in ReloadPistol and
            // ReloadMini.
            if (bullets > 0)
            {
                if (equippedWeapon == "Pistol")
                {
                    ReloadPistol();
                }

                if (equippedWeapon == "Mini")
                {
                    ReloadMini();
                }

                audioSource.PlayOneShot(reloadSound);
                playerAnimations.SetTrigger("IsReloading");
            }
        else
            {
                print("You're out of ammo.");
            }
        }   
        
    }

    private void ReloadPistol()
    {

        // Fills only what is missing. With 16 in reserve and 3 loaded, 5 are taken, leaving 11 and
        // a full 8. With 2 in reserve and 3 loaded, the whole reserve goes in, giving 5 loaded and
        // 0 left.
        if (bullets >= maxBulletsInPistol - bulletsInPistol)
        {
            if (bulletsInPistol == 0)
            {
                bullets -= maxBulletsInPistol;
                bulletsInPistol = maxBulletsInPistol;
            }
            else
            {
                bullets -= (maxBulletsInPistol - bulletsInPistol);
                bulletsInPistol = maxBulletsInPistol;
            }
            
        }
        else
        {
            bulletsInPistol += bullets;
            bullets = 0;
        }

        print("Pistol reloaded.");
    }

    private void ReloadMini()
    {
        // Same fill rule as ReloadPistol, using the 32-round mini magazine.
        if (bullets >= maxBulletsInMini - bulletsInMini)
        {
            if (bulletsInMini == 0)
            {
                bullets -= maxBulletsInMini;
                bulletsInMini = maxBulletsInMini;
            }
            else
            {
                bullets -= (maxBulletsInMini - bulletsInMini);
                bulletsInMini = maxBulletsInMini;
            }

        }
        else
        {
            bulletsInMini += bullets;
            bullets = 0;
        }

        print("Mini reloaded.");
    }

    private void Dash()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (!isSuper)
            {
                // Needs more than 15 energy but costs 30. For example, 20 drops to -10, which
                // ManageEnergy clamps to 0. In super mode dashing costs nothing.
                if (energy > 15)
                {
                    audioSource.PlayOneShot(dashSound);
                    playerRigidbody2D.drag = 0;
                    // The push follows the facing direction, scaled by the vertical axis, so a
                    // dash without forward or back input adds no force.
                    playerRigidbody2D.AddForce(transform.up * dashForce * Input.GetAxisRaw("Vertical"), ForceMode2D.Impulse);
                    playerRigidbody2D.drag = 10;
                    energy -= 30;
                }
            }
            else
            {
                playerRigidbody2D.drag = 0;
                playerRigidbody2D.AddForce(transform.up * dashForce * Input.GetAxisRaw("Vertical"), ForceMode2D.Impulse);
                playerRigidbody2D.drag = 10;
            }
        }
    }

    private void Move()
    {
        stepTimer += Time.deltaTime;
        // A continuous force along the facing direction. The Rigidbody's drag limits the resulting
        // speed.
        playerRigidbody2D.AddForce(transform.up * moveForce * Input.GetAxisRaw("Vertical"), ForceMode2D.Force);
        if(Input.GetAxisRaw("Vertical")!=0)
        {
            // Plays a footstep at most every 0.5 seconds while there is vertical input.
            if (stepTimer >= stepTime)
            {
                audioSource.PlayOneShot(footstepsSound);
                stepTimer = 0;
            }
            playerAnimations.SetBool("IsMoving", true);
        }
        else
        {
            playerAnimations.SetBool("IsMoving", false);
        }
    }
    
    private void Rotate()
    {
        // Negated so a positive horizontal axis (right) applies clockwise torque.
        playerRigidbody2D.AddTorque(-Input.GetAxisRaw("Horizontal") * rotationalSpeed, ForceMode2D.Force);
    }
   
    private void SwitchWeapon()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // With `weaponAmount` at 2 the loop body runs once and toggles the weapon. The else-if
            // keeps a single pass from switching back.
            for (int i = 1; i < weaponAmount; i++)
            {
                if (equippedWeapon == "Pistol")
                {
                    mainCanvas.GetComponentInChildren<Level1Manager>().SwitchWeapon("Mini");
                    equippedWeapon = "Mini";
                }
                else if (equippedWeapon == "Mini")
                {
                    mainCanvas.GetComponentInChildren<Level1Manager>().SwitchWeapon("Pistol");
                    equippedWeapon = "Pistol";
                }
            }

            print(equippedWeapon + " equipped.");
        }
    }
      
    public bool IsPlayerHidden()
    {
        if (isPlayerHidden)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void MuteSuperAudio()
    {
        // Mute and unmute swap which of the two sources is audible, so only one track plays at a
        // time.
        backgroundAudioSource.mute = false;
        superAudioSource.mute = true;
    }

    public void UnMuteSuperAudio()
    {
        backgroundAudioSource.mute = true;
        superAudioSource.mute = false;
    }

    private void DrinkPotion()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            DrinkHpPotion();
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            // Starts on every press. The potion check is inside the coroutine, so with none left
            // it ends at once.
            StartCoroutine(DrinkHidingPotion(hidingPotionDuration));
            print("You've drank a hiding potion.");
            print(IsPlayerHidden());
        }
    }

    private void DrinkHpPotion()
    {
        if(hpPotions > 0)
        {
            audioSource.PlayOneShot(drinkPotion);
            print("You've drank an hp potion.");
            hpPotions -= 1;
            Heal(15);
        }
    }
    
    private IEnumerator DrinkHidingPotion(int duration)
    {
        if (hidingPotions > 0)
        {
            audioSource.PlayOneShot(drinkPotion);
            hidingPotions -= 1;
            isPlayerHidden = true;
            hidingPotionsActive++;
            yield return new WaitForSeconds(duration);
            // Each expiring potion decrements the counter. For example, potions drunk at 0 s and 5
            // s with a 10 s duration keep the player hidden until 15 s.
            isPlayerHidden = --hidingPotionsActive > 0;

        }  
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "castle door")
        {
            SceneManager.LoadScene("BossFight");
        }

        // While in super mode, touching an object on layer 9 writes the super hit values into its
        // EnemyBasics component.
        if (isSuper && collision.gameObject.layer == 9)
        {
            collision.gameObject.GetComponent<EnemyBasics>().hitDamage = superHitDamage;
            collision.gameObject.GetComponent<EnemyBasics>().hitForce = superHitForce;
        }
    }
}

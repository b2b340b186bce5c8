/*
 * Makes an enemy fire a ranged attack in a repeating cycle while the player stays inside its
 * trigger area, then leaves it stunned after each shot. Entering the trigger starts the Attack
 * coroutine. The coroutine slows EnemyPatrol, aims, fires `EnemyBasics.bulletPrefab`, sets
 * EnemyPatrol's stunned flag, waits, restores the patrol speed, and loops while `isOnArea` is
 * still true. Every frame, Invincibility reads that stunned flag: the enemy can only be damaged,
 * and only shows `stunnedColor`, while it is stunned. With `stunnedTime` = 4, one cycle lasts 1 +
 * 1 + 4 = 6 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHeavyAreaAttack : MonoBehaviour
{
    public int stunnedTime = 4;
    public bool isOnArea;
    /// <summary>
    /// Set for the whole coroutine so that re-entering the trigger mid-cycle does not start a
    /// second, overlapping attack.
    /// </summary>
    private bool isAttacking;

    public Color stunnedColor;
    public Color resetColor;

    private void Start()
    {
        // Captures the sprite's starting colour so Invincibility can restore it after a stun.
        resetColor = gameObject.GetComponent<SpriteRenderer>().color;
    }

    private void Update()
    {
        Invincibility();
    }

    private void TargetPlayer()
    {
        Vector3 direction = gameObject.GetComponent<EnemyBasics>().target.position - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// The wait comes before spawning, which lines the bullet up with the attack animation. The
    /// stun starts one second after the shot. The recursive restart at the end is what repeats the
    /// cycle without a new trigger enter.
    /// </summary>
    private IEnumerator Attack(int stunnedTime)
    {
        isAttacking = true;
        gameObject.GetComponent<EnemyPatrol>().patrolSpeed = gameObject.GetComponent<EnemyPatrol>().stunnedSpeed;
        TargetPlayer();
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetTrigger("Attack");
        yield return new WaitForSeconds(1);
        gameObject.GetComponent<EnemyBasics>().audioSource.PlayOneShot(gameObject.GetComponent<EnemyBasics>().attackSound);
        Instantiate(gameObject.GetComponent<EnemyBasics>().bulletPrefab, gameObject.GetComponent<EnemyBasics>().bulletSpawn.position, gameObject.GetComponent<EnemyBasics>().bulletSpawn.rotation);
        yield return new WaitForSeconds(1);
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsStunned", true);
        gameObject.GetComponent<EnemyPatrol>().isStunned = true;
        yield return new WaitForSeconds(stunnedTime);
        gameObject.GetComponent<EnemyPatrol>().isStunned = false;
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsStunned", false);
        gameObject.GetComponent<EnemyPatrol>().patrolSpeed = gameObject.GetComponent<EnemyPatrol>().resetPatrolSpeed;
        isAttacking = false;

        if (isOnArea)
        {
            StartCoroutine(Attack(stunnedTime));
        }
    }

    /// <summary>
    /// Runs every frame, so the invincible flag and colour always follow EnemyPatrol's stunned
    /// state.
    /// </summary>
    private void Invincibility()
    {
        if (!gameObject.GetComponent<EnemyPatrol>().isStunned)
        {
            gameObject.GetComponent<EnemyBasics>().isInvincible = true;
            gameObject.GetComponent<SpriteRenderer>().color = resetColor;
        }
        else
        {
            gameObject.GetComponent<EnemyBasics>().isInvincible = false;
            gameObject.GetComponent<SpriteRenderer>().color = stunnedColor;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only an object named Golem starts attacks on enter. OnTriggerStay2D still keeps
        // `isOnArea` true for any object carrying this script.
        if (gameObject.name == "Golem" && collision.gameObject.name == "Jhony")
        {
            isOnArea = true;
            if (!isAttacking)
            {
                StartCoroutine(Attack(stunnedTime));
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            isOnArea = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Clears the flag for any collider leaving, not only the player. The running cycle then
        // ends after its current stun.
        isOnArea = false;
    }
}

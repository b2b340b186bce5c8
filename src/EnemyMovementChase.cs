/*
 * Moves an enemy toward its EnemyBasics target for every physics trigger-stay callback while the
 * player is inside the trigger. It also turns the enemy to face the target and drives the IsMoving
 * animator flag. Entering the trigger plays the attack sound, and MeleeAttack only fires the
 * attack animation trigger.
 */
using UnityEngine;

public class EnemyMovementChase : MonoBehaviour
{
    public float chaseSpeed = 4;
    public float resetSpeed;

    private void Start()
    {
        // Remembers the configured chase speed so it can be restored after other code changes it.
        resetSpeed = chaseSpeed;
    }
    private void Update()
    {
    }

    /// <summary>
    /// The direction is normalised, so each step covers `chaseSpeed` × deltaTime no matter how far
    /// away the target is.
    /// </summary>
    private void ChasePlayer()
    {
        TargetPlayer();
        Vector3 direction = (gameObject.GetComponent<EnemyBasics>().target.position - transform.position).normalized;
        transform.position += direction * chaseSpeed * Time.deltaTime;
    }

    private void TargetPlayer()
    {
        Vector3 direction = gameObject.GetComponent<EnemyBasics>().target.position - transform.position;
        // Atan2 gives the angle of the direction in degrees around the z axis. This makes the
        // enemy's local right axis point at the target.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void MeleeAttack()
    {
        gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetTrigger("Attack"); 
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            gameObject.GetComponent<EnemyBasics>().audioSource.PlayOneShot(gameObject.GetComponent<EnemyBasics>().attackSound);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            ChasePlayer();
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", true);
        }
    }

    /// <summary>
    /// Chasing stops on its own once stay callbacks end. This only resets the animation.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            gameObject.GetComponent<EnemyBasics>().EnemyAnimations.SetBool("IsMoving", false);  
        }   
    }
}

/*
 * Spinning hazard that pulls Jhony toward its centre and then explodes. While Jhony is inside the
 * trigger, a coroutine pushes him once, waits pullDuration, and then calls Explode. Explode
 * damages Jhony if he is still inside, flings nearby rigidbodies outward and destroys the hazard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBlackHoleAttack : MonoBehaviour
{
    private bool isOnArea;
    public float pullForce = 50f;
    public float damageAmount = 50f;
    public float explosionRadius = 5f;
    public float pullDuration = 1f;
    private GameObject target;
    public float rotationSpeed = 2000;
    public Animator blackHoleAnimator;
   
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            isOnArea = true;
            target = collision.gameObject;
            // This runs on every stay callback, so several coroutines can be pending at once. The
            // first to finish explodes, and its StopAllCoroutines ends the rest.
            StartCoroutine(BlackHoleAttack(pullDuration));
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            isOnArea = false;
        }
    }

    IEnumerator BlackHoleAttack(float duration)
    {
        Vector2 forceDirection = (transform.position - target.transform.position).normalized;
        // Each coroutine applies a single push toward the centre, not a continuous pull.
        target.GetComponent<Rigidbody2D>().AddForce(forceDirection * pullForce, ForceMode2D.Force);
        yield return new WaitForSeconds(duration);
        Explode();
    }
    private void Explode()
    {
        // OnTriggerExit2D clears isOnArea, so Jhony is damaged only if he is still inside after
        // the wait.
        if (isOnArea)
        {
            target.GetComponent<Jhony>().GetDamage(damageAmount);
        }
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, explosionRadius);
        foreach (Collider2D hit in colliders)
        {
            // Skips this object, the Boss, objects named SmallArea and colliders without an
            // attached rigidbody.
            if (hit.gameObject.name != "SmallArea" && hit.attachedRigidbody != null && hit.gameObject != gameObject && hit.gameObject.name != "Boss")
            {
                // The outward impulse equals pullForce, 50 by default, whatever the distance.
                Vector2 forceDirection = (hit.transform.position - transform.position).normalized * pullForce;
                hit.GetComponent<Rigidbody2D>().AddForce(forceDirection, ForceMode2D.Impulse);
             
            }
        }

        StopAllCoroutines();
        Destroy(gameObject);
    }
}

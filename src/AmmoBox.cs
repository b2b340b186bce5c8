/*
 * Ammo pickup: when Jhony enters its trigger short of maxBullets, it calls FillAmmo with 8 and
 * then destroys itself.
 */
using UnityEngine;

public class AmmoBox : MonoBehaviour
{
    float bulletAmount = 8;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            // At full ammo the box stays in place for a later pickup.
            if (collision.gameObject.GetComponent<Jhony>().bullets < collision.gameObject.GetComponent<Jhony>().maxBullets)
            {
                collision.gameObject.GetComponent<Jhony>().FillAmmo(bulletAmount);
                Destroy(gameObject);
            }
        }
    }
}

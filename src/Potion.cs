/*
 * Pickup that, when the object named "Jhony" enters it, adds one to that player's hiding or HP
 * potion count by this object's name, plays the pickup sound and destroys itself.
 */
using UnityEngine;

public class Potion : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Jhony")
        {
            // Any other name adds nothing but still plays the sound and is destroyed.
            if (this.gameObject.name == "HidingPotion(Clone)")
            {
                collision.gameObject.GetComponent<Jhony>().hidingPotions++;
            }
            if (this.gameObject.name == "HpPotion(Clone)")
            {
                collision.gameObject.GetComponent<Jhony>().hpPotions++;
            }
            collision.gameObject.GetComponent<Jhony>().audioSource.PlayOneShot(collision.gameObject.GetComponent<Jhony>().pickupPotionSound);
            Destroy(this.gameObject);
        }
        
    }
}

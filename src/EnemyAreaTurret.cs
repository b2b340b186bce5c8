using UnityEngine;

public class EnemyAreaTurret : MonoBehaviour
{
    private float fireRateTimer; // this is the variable of the timer of the fire rate
    public float turretFireRate; // this variable set the fire rate
    // Start is called before the first frame update
    void Start()
    {
        fireRateTimer = turretFireRate; // this sets the fire rate timer to fire rate so fire rate will still be the same because fire timer is increased by delta time
    }

    // Update is called once per frame
    void Update()
    {
        fireRateTimer += Time.deltaTime; // the fire rate timer variable is incremeneted by delta time variable so enemy won't instntly shoot
    }
    //This method is used to target the player for the enemy can shoot at the player
    public void TargetPlayer()
    {
        Vector3 difference = gameObject.GetComponent<EnemyBasics>().target.position - transform.position;//This method deducts the player to the enemy position to have a range of the target to the enemy position to determine the circumferene of the enemy
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;//This calculation is used to determine the rotation of the enemy turret which will follow the player x,y position converted to radians
        transform.rotation = Quaternion.AngleAxis(rotationZ, Vector3.forward);//This method diresct the rotation of the enemy turret and if the player goes out of range of enemy targetting area the rotation of the turret will be back to its original rotation
        Shoot();
    } 
    //This method is used for the enemy turret to determine the fire rate of the enemy turret
    public void Shoot()
    {
        //This head determines the fire rate and the enemy will not instaltly shoot as soon as the player is detected on the enemy turret circumferene area
        if (fireRateTimer >= turretFireRate)
        {   
            if(gameObject.name != "Dragon")
            {
                gameObject.GetComponent<EnemyBasics>().audioSource.PlayOneShot(gameObject.GetComponent<EnemyBasics>().attackSound);
            }
            //This method is used to generate a bullet prefab for the player objct and the bulllet will spawn at the tip of the gun which indicate as bullet spawn
            Instantiate(gameObject.GetComponent<EnemyBasics>().bulletPrefab, gameObject.GetComponent<EnemyBasics>().bulletSpawn.position, gameObject.GetComponent<EnemyBasics>().bulletSpawn.rotation);
            fireRateTimer = 0;//This is the reset condition for the fire rate timer
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        //This method execute shooting if the player is inside the enemy turret radius
        if(gameObject.name == "Dragon")
        {
            if (collision.gameObject.name == "Jhony" && !collision.gameObject.GetComponent<Jhony>().IsPlayerHidden())
            {
                TargetPlayer();

            }
        }
        else
        {
            if (collision.gameObject.name == "Jhony")
            {
                TargetPlayer();

            }
        }
        
    }
}

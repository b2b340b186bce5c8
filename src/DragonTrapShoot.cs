using UnityEngine;

public class DragonTrapShoot : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletSpawn;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //This method is used to spawn a bullet at the mouth of the dragon
    public void Shoot()
    {
        //This method is used to generate a bullet prefab for the player objct and the bulllet will spawn at the tip of the gun which indicate as bullet spawn
        Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);

    }
}

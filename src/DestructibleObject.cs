using UnityEngine;

public class DestructibleObject : MonoBehaviour
{
    public int hitsBeforeDestroy;
    public void GetDamage()
    {
        hitsBeforeDestroy -= 1;
        if (hitsBeforeDestroy <= 0)
        {
            DestroyObject();
        }
    }
    void DestroyObject()
    {
        print(gameObject.name + " was destroyed.");
        Destroy(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Destroys its own GameObject on the first frame it starts.
 */
using UnityEngine;

public class InstaDestroy : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject);
    }
    private void Update()
    {

    }
}

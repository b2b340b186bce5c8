/*
 * Component with empty Start and Update that adds no behaviour.
 */
using UnityEngine;

public class Invincibility : MonoBehaviour
{
    private void Start()
    {

    }
    private void Update()
    {
        
    }
}

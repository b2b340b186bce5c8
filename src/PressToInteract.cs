/*
 * Empty behaviour: its start, update and trigger handlers do nothing.
 */
using UnityEngine;

public class PressToInteract : MonoBehaviour
{
     public void Start()
    {
    }
    void Update()
    { 
    }
    void OnTriggerEnter2D(Collider2D collision) 
    {  
    }
}

/*
 * Holds a canvas reference; Start and Update are both empty.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject canvas;
    
    private void Start()
    {
        
    }
    private void Update()
    {
      
    }
}

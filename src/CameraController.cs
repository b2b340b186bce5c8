using UnityEngine;

public class CameraController : MonoBehaviour
{
    //This variable allows for the camera to focus on the target
    public Transform target;
    //This variable is used to change the view of the player vs another object
    public GameObject fakeBoss;
    //This is the variable that allows for strengthening of the camera following towards the target
    public float offset;
    //This is the variable that allows the camera to change it's angle based on the angle of the target
    private Vector3 offsetDir;
    //This is the variable that allows for the cutscene to be dected 
    public GameObject cutSceneDetector;
    //This is the variable that allows for the zoom to be detected 
    public GameObject corridorDetector;
    //This is the detection on whether the player is on cutscene
    public bool isOnCutscene;
    //This is the detection on whether the player is on corridor or not
    public bool isOnCorridor;
    //This is the variable that allows for the camera to zoom in and out
    private float cameraSize;
    //This is the variable used for the speed of the camera zoom
    public float zoomSpeed = 5.0f;
    //This is the variable that allows for the clouds to dissapear in stages
    public GameObject[] clouds;
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        //Detects if the player is in the corridor area and cutscene area
        CorridorDetector();
        CutSceneDetector();
    }
    private void LateUpdate()
    {
        FadeOutClouds();
        Follow();
    }
    //This will determine how the cloud is destroyed
    void FadeOutClouds()
    {
        //Checks on the fist cloud because of the changes of change the last cloud to first index 
        if (clouds[1] != null)
        {
            //This will change the first cloud if it is not null 
            if(clouds[0] != null)
            {
                //This method will scale and lower the opacity of the sprite render
                if (clouds[0].gameObject.GetComponent<SpriteRenderer>().color.a >= 0)
                {
                    clouds[0].gameObject.transform.localScale = clouds[0].gameObject.transform.localScale * 1.1f;
                    clouds[0].gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                    return;
                }
                //Destroy of the first cloud
                Destroy(clouds[0]);
                return;
            }
            //This method will scale and lower the opacity of the sprite render of the last cloud
            if (clouds[1].gameObject.GetComponent<SpriteRenderer>().color.a >= 0)
            {
                clouds[1].gameObject.transform.localScale =  clouds[1].gameObject.transform.localScale * 1.2f;
                clouds[1].gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.01f);
                return;
            }
            //This method will destroy the last cloud
            Destroy(clouds[1]);
        }
    }
    //This method allows for detection if the player is on the corridor area
    void CorridorDetector()
    {
        if (corridorDetector.gameObject != null)
        {
            if (corridorDetector.gameObject.GetComponent<CorridorDetector>().isPlayerDetected)
            {
                isOnCorridor = true;
            }
            if (!corridorDetector.gameObject.GetComponent<CorridorDetector>().isPlayerDetected)
            {
                isOnCorridor = false;
            }
        }
        
    }
    //This method allows for detection if the player is on the cutscene area
    void CutSceneDetector()
    {
        if (cutSceneDetector.gameObject != null)
        {
            if (cutSceneDetector.gameObject.GetComponent<CutSceneDetector>().isPlayerDetected)
            {
                isOnCutscene = true;
            }
            if (!cutSceneDetector.gameObject.GetComponent<CutSceneDetector>().isPlayerDetected)
            {
                isOnCutscene = false;
            }
        }
    }
    //This method allows for the camera to follow the player out of the position that it is currently in
    void Follow()
    {
        if(fakeBoss != null)
        {
            if (isOnCutscene)
            { 
                FollowCutScene();
            }
            else
            {
                FollowPlayer();
            }
            
        }
        else if(isOnCorridor)
        {
            FollowPlayerOnCorridor();
        }
        else
        {
            FollowPlayer();
        }
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, cameraSize, zoomSpeed * Time.deltaTime);
    }
    //This is the method that allows for the regular following of the player depending on its position that it is currently in
    void FollowPlayer()
    {
        cameraSize = 30f;
        offsetDir = target.right;
        transform.position = new Vector3(target.position.x, target.position.y, transform.position.z) + offsetDir * offset;
    }
    //This is the method that follows the player when the player is in the corridor
    void FollowPlayerOnCorridor()
    {
        
        cameraSize = 16f;
        transform.position = new Vector3(target.position.x, 2, transform.position.z);

    }
    //This is the method that follows the fakeBoss when the player is in the stated cutscene map
    void FollowCutScene()
    {
        if (fakeBoss != null)
        {
            cameraSize = 16f;
            transform.position = new Vector3(fakeBoss.transform.position.x - 20, 2, transform.position.z);
        }
       
    }
}

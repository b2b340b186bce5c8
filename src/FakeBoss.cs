using UnityEngine;

public class FakeBoss : MonoBehaviour
{
    public GameObject bossPrefab;
    public GameObject cutSceneDetector;
 
    private void Start()
    {

    }
    private void Update()
    {
        if (gameObject.GetComponent<TalkToTarget>().dialogueHasFinished)
        {
            BeginBossFight();
        }
    }

    private void BeginBossFight()
    {
        // Destroy takes effect at the end of the frame, so the calls below still run.
        Destroy(gameObject);
        Destroy(cutSceneDetector.gameObject);
        bossPrefab.gameObject.GetComponent<Boss>().Starto();
    }
}

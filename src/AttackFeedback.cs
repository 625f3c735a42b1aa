/*
 * Spawns floating text at a given object's position, tinted blue for player "1" and red for "2"
 * and turned to face the main camera. Start copies the prefab into a static field so any script
 * can call the static FeedBack; an AttackFeedback instance must have started before the first
 * call.
 */
using UnityEngine;
using TMPro;

public class AttackFeedback : MonoBehaviour
{
    public GameObject prefab;
    public GameObject camera;

    public static GameObject textPrefab;
    // Start is called before the first frame update
    void Start()
    {
        textPrefab = prefab;        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static void FeedBack(string information, GameObject position, string player)
    {
        GameObject obj = Instantiate(textPrefab);        
        
        // Any other player string keeps the prefab's own color.
        if(player == "1")
        {
            obj.GetComponent<TextMeshPro>().color = Color.blue;
        }
        else if(player == "2")
        {
            obj.GetComponent<TextMeshPro>().color = Color.red;
        }
        obj.GetComponent<TextMeshPro>().text = information;
        obj.transform.position = position.transform.position;            
        obj.transform.LookAt(Camera.main.transform);          
    }
}

/*
 * Holds twenty-one GameObject slots filled in the Inspector; it has no behavior of its own.
 */
using UnityEngine;

public class SM_Racas : MonoBehaviour
{
    public GameObject[] rClasses = new GameObject[21];

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

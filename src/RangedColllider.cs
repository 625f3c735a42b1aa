/*
 * A component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class RangedColllider : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using Photon.Pun;

/// <summary>
/// Empty component with no behaviour yet.
/// </summary>
public class GameManager : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

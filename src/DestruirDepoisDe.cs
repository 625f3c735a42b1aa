/*
 * Destroys its own GameObject once segundos seconds, set in the Inspector, have passed since
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestruirDepoisDe : MonoBehaviour
{
    public float segundos;
    private bool foi;

    // Start is called before the first frame update
    void Start()
    {     
        StartCoroutine(Destruir());
    }

    IEnumerator Destruir()
    {
        yield return new WaitForSeconds(segundos);
        Destroy(this.gameObject);
    }
}

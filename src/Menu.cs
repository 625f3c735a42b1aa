/*
 * Public handlers that quit the application, load the scene at build index 1 to start the game, or
 * load index 0 to return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {        
    }

    public void FecharJogo()
    {
        Application.Quit();
    }

    public void IniciarJogo()
    {
        SceneManager.LoadScene(1);
    }

    public void VoltarMenu()
    {
        SceneManager.LoadScene(0);        
    }    
    
}

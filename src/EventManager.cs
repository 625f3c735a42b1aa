/*
 * Keeps one EventManager in the static EM and carries it across scene loads. It holds UnityEvents
 * for game actions. In Start, Teste, which prints s, is added as a listener to four of them;
 * OnTurnPass gets none here.
 */
using UnityEngine;
using UnityEngine.Events;
using Photon.Pun;
public class EventManager : MonoBehaviour
{
    public UnityEvent OnDeploy;
    public UnityEvent OnHighLight;
    public UnityEvent OnAttack;
    public UnityEvent OnMove;
    public UnityEvent OnTurnPass;
    public string s;
    public static EventManager EM;
    void Awake()
    {
        // The first instance to wake claims EM, and any later one destroys its own GameObject.
        if (EM == null)
        {
            EM = this;
        }
        else { Destroy(gameObject);}
        DontDestroyOnLoad(this);
    }

    // Start is called before the first frame update
    void Start()
    {
        OnDeploy.AddListener(Teste);
        OnHighLight.AddListener(Teste);
        OnAttack.AddListener(Teste);
        OnMove.AddListener(Teste); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Teste()
    {
        print(s);
    }


}

/*
 * Ties the local player's role and Jogador to a PhotonView and broadcasts turn passes. Both RPC
 * pairs make every client fire EventManager's OnTurnPass and then run TurnManager.TurnPass, which
 * keeps the static turn state in step across clients.
 */
using Photon.Pun;
using UnityEngine;

public class JogadorInNetwork : MonoBehaviour
{
    public EnumJogador numJogador;
    public Jogador jogador;
    public PhotonView view;
    // Start is called before the first frame update
    void Start()
    {
        view = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CallRPCTurnPass()
    {
        view.RPC("CallTurnPass", RpcTarget.All);
    }

    [PunRPC]
    public void CallTurnPass()
    {
        EventManager.EM.OnTurnPass.Invoke();        
        TurnManager.TurnPass();
    }

    public void CallRPCTurnReset()
    {
        view.RPC("CallTurnReset", RpcTarget.All);
    }

    [PunRPC]
    public void CallTurnReset()
    {
        EventManager.EM.OnTurnPass.Invoke();
        TurnManager.TurnPass();
    }
}

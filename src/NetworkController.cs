/*
 * Keeps the local client's role across scene loads, like EventManager: the first instance stays and
 * later copies destroy themselves. The master client plays Jogador1, any other client Jogador2;
 * SpawnPlayers reads the role from jogadorN, the JogadorInNetwork beside it.
 */
using UnityEngine;
using Photon.Pun;

public class NetworkController : MonoBehaviour
{
    public static NetworkController NC;
    public JogadorInNetwork jogadorN;

    void Awake()
    {
        if (NC == null)
        {
            NC = this;
            DontDestroyOnLoad(this);
        }
        else { Destroy(gameObject); }
    }

    void Start()
    {
        jogadorN = GetComponent<JogadorInNetwork>();
        if (PhotonNetwork.IsMasterClient)
        {
            jogadorN.numJogador = EnumJogador.Jogador1;
        }
        else
        {
            jogadorN.numJogador = EnumJogador.Jogador2;
        }
    }
}

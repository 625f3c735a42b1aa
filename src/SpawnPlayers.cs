/*
 * Spawns the local player's networked object, choosing the prefab by the role stored in
 * NetworkController. It then waits until both Jogador objects exist before filling
 * TurnManager.players and enabling the TurnManager.
 */
using Photon.Pun;
using UnityEngine;

public class SpawnPlayers : MonoBehaviour
{
    public GameObject p1;
    public GameObject p2;

    public TurnManager tm;

    private PhotonView view;

    private bool foi;
    // Start is called before the first frame update
    void Start()
    {
        view = GetComponent<PhotonView>();

        if(NetworkController.NC.jogadorN.numJogador == EnumJogador.Jogador1)
        {
            // PhotonNetwork.Instantiate looks the prefab up by name, so it must be a network
            // prefab that PUN can load.
            NetworkController.NC.jogadorN.jogador = PhotonNetwork.Instantiate(p1.name, Vector3.zero, Quaternion.identity).GetComponent<Jogador>();
        }
        else
        {
            NetworkController.NC.jogadorN.jogador = PhotonNetwork.Instantiate(p2.name, Vector3.zero, Quaternion.identity).GetComponent<Jogador>();
        }

        view.RPC("Spawno", RpcTarget.All);
    }

    // Update is called once per frame
    void Update()
    {
        if (!foi)
        {
            if (FindObjectsOfType<Jogador>().Length > 1)
            {
                TurnManager.players[0] = GameObject.FindGameObjectWithTag("Player 1").GetComponent<BolsaDeTropas>().player;
                TurnManager.players[1] = GameObject.FindGameObjectWithTag("Player 2").GetComponent<BolsaDeTropas>().player;
                // Enabling TurnManager here delays its Start until both players are present; foi
                // makes this block run only once.
                tm.enabled = true;
                foi = true;
            }
        }
    }

    [PunRPC]
    public void Spawno()
    {
    }
}

using UnityEngine;

/// <summary>
/// Sits on each player object beside its Jogador; SpawnPlayers reaches the Jogador through player.
/// </summary>
public class BolsaDeTropas : MonoBehaviour
{
    public Jogador player;
}

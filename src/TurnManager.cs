/*
 * Holds the match's turn state in static fields shared by every script: whose turn it is, whether
 * troops are still being placed, and whether the current phase is movement or attack. TurnPass
 * runs once per handoff between players, and Update counts those handoffs to switch phases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class TurnManager : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the object tagged "Player 1" and index 1 the one tagged "Player 2".
    /// </summary>
    public static Jogador[] players = new Jogador[2];        

    /// <summary>
    /// These mirror isPlayerOne each frame so it can be watched in the Inspector.
    /// </summary>
    public bool P1;
    public bool P2;

    public static int moves;
    public static int rodada;
    public static int turno;
    public static int exSetado;

    public static bool isPlayerOne;
    public static bool isAtkTurn;
    public static bool isMoveTurn;
    public static bool SetandoTropas;
    
    void Start()
    {        
        foreach (Jogador p in FindObjectsOfType<Jogador>())
        {
            if (p.tag == "Player 1")
            {
                players[0] = p;
            }
            else if (p.tag == "Player 2")
            {
                players[1] = p;
            }
        }
        if (WorcMove.Roll() <= 5)
        {
            players[0].turn = true;
            isPlayerOne = true;
        }
        else
        {            
            players[1].turn = true;
            isPlayerOne = false;
        }
        // The match opens in the placement phase, with movement as the first action phase.
        SetandoTropas = true;
        isMoveTurn = true;
        isAtkTurn = false;
        exSetado = 0;
        moves = 0;
        rodada = 0;
        turno = 0;
    }

     void Update()
     {
        if(isPlayerOne)
        {
            P1 = true;
            P2 = false;
        }        
        else 
        {
            P1 = false;
            P2 = true;
        }
            

        // Every two passes, one per player, count as one round. After the fifth round (ten passes)
        // the round counter is zeroed and the phase flips. Leaving the attack phase also passes
        // the turn, and zeroing moves afterwards keeps that pass out of the count.
        if (moves > 1)
        {
            rodada++;
            if (rodada > 4)
            {
                if (isAtkTurn)
                {
                    isMoveTurn = true;
                    isAtkTurn = false;
                    
                    TurnPass();
                }
                else
                {
                    isMoveTurn = false;
                    isAtkTurn = true;                    
                }                
                players[1].TurnReset();
                players[0].TurnReset();
                turno++;
                rodada = 0;
            }            
            moves = 0;
        }        
     }
    
    public static void TurnPass()
    {
        // Placement takes two passes that only alternate isPlayerOne. They return early, so they
        // neither cancel selections nor add to moves.
        if (SetandoTropas)
        {
            exSetado++;
            if(exSetado < 2)
            {                
                isPlayerOne = !isPlayerOne;
                return;
            }
            else
            {                
                isPlayerOne = !isPlayerOne;
                SetandoTropas = !SetandoTropas;                                
                turno++;
                return;
            }
        }
        else 
        {
            if (players[0].turn)
            {                
                players[0].turn = false;
                players[1].turn = true;                
                isPlayerOne = false;
                // The player whose turn ends gets TryAgain, so its troops may retry disengaging
                // and are recolored on its next turn.
                players[0].TryAgain();                
            }
            else 
            {
                players[1].turn = false;
                players[0].turn = true;
                isPlayerOne = true;
                players[1].TryAgain();
            }
        }
        
        players[1].CancelarSelecao();
        players[0].CancelarSelecao();
        moves++;               
    }   
}

/*
 * Base for troop abilities. VerifyStats picks x, y and z from vars by current HP. Preparando works
 * in two steps: the first call marks Preparada and ends the turn, and the second starts targeting
 * with UsandoHabilidade. UsaHabilidade clears the flags and ends the turn, and CancelHabilidade
 * goes back to the prepared state.
 */
using UnityEngine;
using Photon.Pun;
public class Habilidade : MonoBehaviour
{
    [Header("-- STATS --")]
    public Vector3 [] vars = new Vector3[6];
    public int x, y, z;


    [Header("-- EXTENSOES --")]
    public Tropa tropa;
    public Classe classe;
    public bool coletando;
    public bool andando;

    [Header("-- INFOS --")]
    public bool Passive;
    public string habNome;
    public string habDesc;
    public bool Preparada;
    public bool UsandoHabilidade;


    public void Preparando()
    {
        // Works only on the owner's turn and before the troop has acted. Otherwise a message is
        // shown.
        if (tropa.player.turn && !tropa.agiu)
        {
            TooltipSystem.Hide();
            // Passive abilities ignore the request silently.
            if (!Passive)
            {
                if (!Preparada)
                {
                    Preparada = true;
                    TropasManager.EndTurn(GetComponent<WorcMove>(), true);

                }
                else 
                { 
                  Preparada = false;
                  // The second call starts targeting and deselects the troop.
                  UsandoHabilidade = true;
                  tropa.selecionada = false;
                }
            }
        }
        else 
        {
            AttackFeedback.FeedBack("Você não pode preparar esta habilidade!" ,tropa.feedbackPos, tropa.playerNum);
        }
        
    }
    


    public virtual void UsaHabilidade(Tile alvo)
    {
        classe.tropa.player.CancelarSelecao();
        UsandoHabilidade = false;
        coletando = false;
        andando = false;
        TropasManager.EndTurn(classe.tropa, true);
    }


    public void CancelHabilidade()
    {
        if (UsandoHabilidade)
        {
            // After a cancel, the next Preparando resumes targeting without ending another turn.
            Preparada = true;
            UsandoHabilidade = false;
        }
    }

    public void VerifyStats()
    {
        // Example: HP 4 uses vars[3]. Any HP outside 1 to 6 leaves x, y and z unchanged.
        if(tropa.HP == 6)
        {
            x = (int)vars[5].x;
            y = (int)vars[5].y;
            z = (int)vars[5].z;
        }
        else if(tropa.HP == 5)
        {
            x = (int)vars[4].x;
            y = (int)vars[4].y;
            z = (int)vars[4].z;
        }
        else if(tropa.HP == 4)
        {
            x = (int)vars[3].x;
            y = (int)vars[3].y;
            z = (int)vars[3].z;
        }
        else if(tropa.HP == 3)
        {
            x = (int)vars[2].x;
            y = (int)vars[2].y;
            z = (int)vars[2].z;
        }
        else if(tropa.HP == 2)
        {
            x = (int)vars[1].x;
            y = (int)vars[1].y;
            z = (int)vars[1].z;
        }
        else if(tropa.HP == 1)
        {
            x = (int)vars[0].x;
            y = (int)vars[0].y;
            z = (int)vars[0].z;
        }
    }

}

/*
 * Tracks which troops' trigger volumes overlap this one in engajados, using its first i slots.
 * engajado is set while any listed troop belongs to another player. Enter and Stay register both
 * sides at once when the other isn't listed yet, and Exit removes it by swapping in the last
 * entry.
 */
using UnityEngine;

public class Engajamento : MonoBehaviour
{
    public int player;
    public bool engajado;
    public int i = 0;
    public GameObject[] engajados;
    void Start()
    {
        // Player 1 if the parent Tropa is tagged "P1", player 2 for any other tag.
        if (GetComponentInParent<Tropa>().tag == "P1")
        {
            player = 1;
        }
        else { player = 2; }
        engajado = false;
    
    }

    private void OnTriggerEnter(Collider other)
    {
        Engajamento engajamento = other.GetComponent<Engajamento>();
        if(engajamento != null)
        {
            // Verificacao tests membership and also recomputes engajado, so this runs on every
            // Stay frame.
            if(!Verificacao(engajamento.gameObject))
            {
                // Registration is mutual. When the other troop's own callback runs, its
                // Verificacao already finds this one and skips it, which avoids duplicates.
                engajamento.AddTropa(this);
                AddTropa(engajamento);
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        Engajamento engajamento = other.GetComponent<Engajamento>();
        if (engajamento != null)
        {
            if (!Verificacao(engajamento.gameObject))
            {
                engajamento.AddTropa(this);
                AddTropa(engajamento);
            }
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        TropaSaiu(collision.gameObject);
    }

    public void GetInRangeTropas()
    {
        for (int j = 0; j < i; j++)
        {
            // Calls InRange on the Tropa above each listed overlap.
            engajados[j].GetComponentInParent<Tropa>().InRange();
        }
    }

    public void AddTropa(Engajamento engajamento)
    {
        if (engajamento.player != player)
        {
            // Only sets engajado. Clearing happens in Verificacao or when the list empties.
            engajado = true;
        }
        // Appended at index i, with no check against the array's length.
        engajados[i] = engajamento.gameObject;
        i++;
    }

    public bool Verificacao(GameObject game)
    {
        int j = 0;
        bool tem = false;
        // Counts enemy entries and looks for game in the same pass.
        for (int x = 0; x < i; x++)
        {
            if (engajados[x].GetComponent<Engajamento>().player != player)
            {
                j++;
            }
            if (game == engajados[x])
            {
                tem = true;
            }
        }
        if (j > 0)
        {
            engajado = true;
        }
        else engajado = false;

        return tem;
    }

    public void TropaSaiu(GameObject game)
    {
        for (int y = 0; y < i; y++)
        {
            if (game == engajados[y])
            {
                // Swap-remove does not keep order. [A,B,C] without A becomes [C,B] with i = 2.
                engajados[y] = engajados[i-1];
                engajados[i-1] = null;
                i--;
                // With only allies left, engajado stays as it was until Verificacao runs again.
                if(i == 0)
                {
                    engajado = false;
                }
            }
        }
    }

    public void QuaisTropasAdjacentes()
    {
        for(int j = 0; j<i; j++)
        {
            engajados[j].GetComponentInParent<Tropa>();
        }
    }
}

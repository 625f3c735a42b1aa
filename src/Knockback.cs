/*
 * Pushes a troop away from this component's object by up to x unit steps in one of eight
 * directions. The direction comes from comparing the troop's x and z with this transform's. Before
 * each step, a downward raycast of length 1 from the next position must hit a collider. MenosDois
 * and MaisDois do nothing, so they share the call pattern of Furia.
 */
using UnityEngine;
using Photon.Pun;
public class Knockback : Habilidade
{
    private void Start()
    {
        tropa = classe.tropa;
    }

    private void Update()
    {
        // Rebuilt every frame to follow the current x.
        habDesc = "Ao acertar um ataque o alvo é deslocado para a direção oposta ao atacante, em linha reta ou diagonal " + x.ToString() + " casa.";
    }
    public void MenosDois()
    {
    }

    public void MaisDois()
    {
    }
    public void Empurrado(Tropa npc)
    {
        // Unit steps in the xz plane, and diagonals are their sums, such as (-1,0,-1).
        Vector3 baixo = new Vector3(0,0,-1);
        Vector3 cima = new Vector3(0, 0, 1);
        Vector3 esquerda = new Vector3(-1, 0, 0);
        Vector3 direita = new Vector3(1, 0, 0);
        Vector3 baixoEsquerda = baixo + esquerda;
        Vector3 baixoDireita = baixo + direita;
        Vector3 cimaEsquerda = cima + esquerda;
        Vector3 cimaDireita = cima + direita;
        // The comparisons use exact float equality, so a troop is treated as straight down only
        // when x matches exactly. Example: troop (2,0,3) and self (2,0,5) gives steps toward z =
        // 2, 1 and so on. Identical x and z match no branch, so the troop is not moved.
        if (npc.transform.position.x == transform.position.x && npc.transform.position.z < transform.position.z)
        {                        
            for (int i = 0; i < x; i++)
            {
                // A failed step leaves the position unchanged, so every later step retries the
                // same ray and fails too. The push therefore stops at the first gap.
                if (Physics.Raycast(npc.transform.position + baixo, -Vector3.up, 1))
                {
                    npc.transform.position += baixo;
                }
            }
        }
        else if (npc.transform.position.x == transform.position.x && npc.transform.position.z > transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + cima, -Vector3.up, 1))
                {
                    npc.transform.position += cima;
                }
            }
        }
        else if (npc.transform.position.x < transform.position.x && npc.transform.position.z == transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + esquerda, -Vector3.up, 1))
                {
                    npc.transform.position += esquerda;
                }
            }
        }
        else if (npc.transform.position.x > transform.position.x && npc.transform.position.z == transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + direita, -Vector3.up, 1))
                {
                    npc.transform.position += direita;
                }
            }
        } 
        else if (npc.transform.position.x < transform.position.x && npc.transform.position.z < transform.position.z)
        {
            // Example with x = 2: troop (1,0,1) and self (2,0,2) moves to (0,0,0), then to
            // (-1,0,-1) if both rays hit.
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + baixoEsquerda, -Vector3.up, 1))
                {
                    npc.transform.position += baixoEsquerda;
                }
            }
        }
        else if (npc.transform.position.x > transform.position.x && npc.transform.position.z < transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + baixoDireita, -Vector3.up, 1))
                {
                    npc.transform.position += baixoDireita;
                }
            }
        }
        else if (npc.transform.position.x < transform.position.x && npc.transform.position.z > transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + cimaEsquerda, -Vector3.up, 1))
                {
                    npc.transform.position += cimaEsquerda;
                }
            }
        }
        else if (npc.transform.position.x > transform.position.x && npc.transform.position.z > transform.position.z)
        {
            for (int i = 0; i < x; i++)
            {
                if (Physics.Raycast(npc.transform.position + cimaDireita, -Vector3.up, 1))
                {
                    npc.transform.position += cimaDireita;
                }
            }
        }

    }
}

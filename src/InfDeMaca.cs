/*
 * Single-ability class. Update calls PerdeuVida and StatusClasse on HP change. At HP 3 or below
 * the animator's TresOuMais flag is cleared, and a held target is pushed by habilidades[0]'s
 * Knockback.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
public class InfDeMaca : Classe
{
    private void Start()
    {
        tropa.animator.SetBool("TresOuMais", false);
        VidaMax = tropa.HP;
        VidaAnt = tropa.HP;
        habAct = habtIcons[0];
        habilidades[0].enabled = true;
        enabledHabilidade = habilidades[0];
    }
    private void Update()
    {
        if (VidaAnt != tropa.HP)
        {
            VidaAnt = tropa.HP;
            PerdeuVida();
            StatusClasse();
        }
        if (alvo != null)
        {
            if (tropa.HP <= 3)
            {
                // Needs a Knockback component on habilidades[0]. The target is cleared so it is
                // pushed only once.
                enabledHabilidade.GetComponent<Knockback>().Empurrado(alvo);
                alvo = null;
            }
            if (atacando == false)
            {
                alvo = null;
            }
        }
    }

    public void StatusClasse()
    {
        // Nothing here sets TresOuMais back to true when HP rises above 3.
        if (tropa.HP <= 3)
        {
            enabledHabilidade = habilidades[0];
            tropa.animator.SetBool("TresOuMais", false);
        }
    }
}

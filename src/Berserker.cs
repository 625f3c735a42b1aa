/*
 * Keeps a Berserker troop's active ability in step with its HP. Update compares tropa.HP with
 * VidaAnt, and on any change it calls PerdeuVida and then StatusClasse. At HP 2 or below,
 * StatusClasse swaps from habilidades[1], which carries Furia, to habilidades[0], and updates the
 * animator flag and the icon. While a target is held at low HP, the enabled ability's Knockback
 * pushes it.
 */
using UnityEngine;
using Photon.Pun;
public class Berserker : Classe
{
    private void Start()
    {
        // The starting HP becomes VidaMax, which Curar uses as the healing cap.
        VidaMax = tropa.HP;
        VidaAnt = tropa.HP;
        habilidades[1].enabled = true;
        habAct = habtIcons[0];
        habilidades[0].enabled = false;
        enabledHabilidade = habilidades[1];
    }
    private void Update()
    {
        if(VidaAnt != tropa.HP)
        {
            VidaAnt = tropa.HP;
            PerdeuVida();
            StatusClasse();
        }
        if(alvo != null)
        {
            if(tropa.HP <= 2)
            {
                // At HP 2 or below enabledHabilidade is habilidades[0], so that object needs a
                // Knockback component. The target is cleared so the push happens once.
                enabledHabilidade.GetComponent<Knockback>().Empurrado(alvo);
                alvo = null;
            }
            if(atacando == false)
            {
                alvo = null;
            }
        }
        
        
    }

    public void StatusClasse()
    {
        if(tropa.HP <= 2)
        {
            // Furia recomputes bonusDano from the current HP before its ability is disabled.
            habilidades[1].GetComponent<Furia>().MenosDois();
            habilidades[1].enabled = false;
            habilidades[0].enabled = true;
            enabledHabilidade = habilidades[0];
            tropa.animator.SetBool("TresOuMais", false);
            habAct = habtIcons[1];
        }
        else if(tropa.HP > 2)
        {
            habilidades[1].enabled = true;
            habilidades[0].enabled = false;
            enabledHabilidade = habilidades[1];
            habilidades[1].GetComponent<Furia>().MaisDois();
            tropa.animator.SetBool("TresOuMais", true);
            habAct = habtIcons[0];
        }
    }



}

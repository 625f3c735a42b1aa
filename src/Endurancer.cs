using UnityEngine;
using Photon.Pun;
/// <summary>
/// Swaps between two abilities by HP, like Berserker but with no Furia or animator changes. On
/// every HP change seen in Update, PerdeuVida runs and StatusClasse enables habilidades[0] at HP 2
/// or below, else habilidades[1].
/// </summary>
public class Endurancer : Classe
{
    private void Start()
    {
        // Starting HP becomes the cap, and habilidades[1] is the initial ability.
        VidaMax = tropa.HP;
        VidaAnt = tropa.HP;
        habilidades[1].enabled = true;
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

    }
    public void StatusClasse()
    {
        // Only one of the two abilities is enabled at a time, and enabledHabilidade points at it.
        if (tropa.HP <= 2)
        {
            habilidades[1].enabled = false;
            habilidades[0].enabled = true;
            enabledHabilidade = habilidades[0];
        }
        else if (tropa.HP > 2)
        {
            if ((enabledHabilidade = habilidades[0]) != null)
            {
                habilidades[1].enabled = true;
                habilidades[0].enabled = false;
                enabledHabilidade = habilidades[1];
            }
        }
    }
}

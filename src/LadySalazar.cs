/*
 * Class with one fixed ability. Starting HP becomes VidaMax, PerdeuVida runs on each HP change,
 * and the held target is dropped as soon as atacando is false.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
public class LadySalazar : Classe
{
    private void Start()
    {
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
        }
        if (alvo != null)
        {
            if (atacando == false)
            {
                alvo = null;
            }
        }
    }
}

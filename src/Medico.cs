/*
 * Class with one fixed ability. Starting HP becomes VidaMax, and on each HP change PerdeuVida runs
 * followed by StatusClasse, whose body is empty. The held target is dropped as soon as atacando is
 * false.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
public class Medico : Classe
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
            StatusClasse();
        }
        if (alvo != null)
        {
            if (atacando == false)
            {
                alvo = null;
            }
        }
    }
    public void StatusClasse()
    {
        
    }
}

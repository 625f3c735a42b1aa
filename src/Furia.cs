/*
 * Passive damage bonus. At Start and whenever Berserker calls MenosDois or MaisDois, VerifyStats
 * reloads x for the current HP and writes it to classe.bonusDano.
 */
using UnityEngine;
using Photon.Pun;
public class Furia : Habilidade
{

    private void Start()
    {
        tropa = classe.tropa;
        VerifyStats();
        classe.bonusDano = x;
        habDesc = "Você causa " + x.ToString() + " pontos de dano extra ao acertar um ataque em um oponente.";
    }

    public void MenosDois()
    {
        VerifyStats();
        classe.bonusDano = x;
    }

    public void MaisDois()
    {
        VerifyStats();
        classe.bonusDano = x;
    }
}

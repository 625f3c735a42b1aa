/*
 * Stationary bonus. Imovel adds x to BonusAtk and y to BonusDef, adding up on each call, and any
 * frame in which the troop is moving resets both bonuses to 0.
 */
using UnityEngine;
using Photon.Pun;
public class Imobilismo : Habilidade
{
    private void Start()
    {
        tropa = classe.tropa;

    }


    private void Update()
    {
        if (tropa.moving == true)
        {
            Moveu();
        }
    }
    public void Imovel()
    {
        tropa.BonusAtk += x;
        tropa.BonusDef += y;
    }

    public void Moveu()
    {
        tropa.BonusAtk = 0;
        tropa.BonusDef = 0;
    }
}

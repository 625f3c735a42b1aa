/*
 * Flying ability that drives the BolsinhaDeTropas on the same object. Each frame it copies x into
 * the pouch's capacity, keeps Preparada set and grants y attack while moving. When use begins,
 * initHabilidade marks adjacent allies eligible and counts them, and on a later frame the pouch is
 * enabled in collection mode. UsaHabilidade acts on the pouch's state: during collection an empty
 * tile moves the carrier and a troop is picked up; during unloading a troop is deployed; once the
 * pouch is empty the ability ends and the pouch resets.
 */
using Photon.Pun;
using UnityEngine;
using Photon;
public class VooDeCombate : Habilidade
{
    int VidaAnt;
    bool initHab;
    BolsinhaDeTropas bolsinhaDeTropas;
    private void Start()
    {
        initHab = false;
        bolsinhaDeTropas = GetComponent<BolsinhaDeTropas>();
        VidaAnt = tropa.HP;
        tropa = classe.tropa;
        coletando = false;
    }
    private void Update()
    {
        if (tropa.moving == true)
        {
            // The bonus applies while moving and is removed once the troop attacks. The "Bonus"
            // animator flag is not cleared in this file.
            classe.tropa.BonusAtk = y;
            classe.tropa.animator.SetBool("Bonus", true);
        }if(tropa.atacando)
        {
            classe.tropa.BonusAtk = 0;
        }
        bolsinhaDeTropas.capacidade = x;
        // Because Preparada is forced every frame, Preparando always takes its second branch and
        // starts targeting without a preparation turn.
        Preparada = true;
        habDesc = "Voce pode voar. Além disso, ao voar, ela pode carregar " + x.ToString() + " tropas e sempre que termina o movimento, ela recebe " + y.ToString() + " extra na rolada do proximo ataque.";
        if (VidaAnt != tropa.HP)
        {
            VidaAnt = tropa.HP;
        }

        if (UsandoHabilidade)
        {
            if(initHab == false)
            {
                initHabilidade();
            }
            else if(bolsinhaDeTropas.enabled == false && coletando == true)
            {
                bolsinhaDeTropas.enabled = true;
                bolsinhaDeTropas.coletando = true;
                coletando = false;
            }
        }
    }

    public void initHabilidade()
    {
        if(initHab == false)
        {
            coletando = true;
        }
        initHab = true;
        // Every adjacent ally becomes eligible. This runs again after each pickup, so the count
        // starts from the allies already carried and adds those still adjacent.
        bolsinhaDeTropas.tropasPresentes = bolsinhaDeTropas.tropasNaBolsinha;
        foreach (Tropa t in classe.tropa.tropasAliadas)
        {
            t.closeEnough = true;
            bolsinhaDeTropas.tropasPresentes++;
        }
        // Refreshes the owner's troops after eligibility changes.
        tropa.player.MinhasTropas();
    }
    public override void UsaHabilidade(Tile alvo)
    {
        if (bolsinhaDeTropas.coletando)
        {
            // An empty tile ends pickup: the carrier moves there, eligibility is clamped to what
            // is carried, and walking begins.
            if(alvo.tropa == null)
            {
                bolsinhaDeTropas.OnMoveToTile(alvo);
                bolsinhaDeTropas.tropasPresentes = bolsinhaDeTropas.tropasNaBolsinha;
                bolsinhaDeTropas.DesativarColeta();
            }
            else
            {
                // The troop is stored, selectable tiles are recomputed from the carrier's Move and
                // the new carried count, and eligibility is recounted.
                bolsinhaDeTropas.ColetaTropa(alvo.tropa);
                classe.tropa.FindSelectableNull(classe.tropa.Move, false, bolsinhaDeTropas.tropasNaBolsinha);
                initHabilidade();
            }
        }
        else if(bolsinhaDeTropas.despejando)
        {
            // Unloading allows diagonals and recomputes selectable tiles at distance 1, and only
            // tiles at distance 1 or less receive a troop. Reset later restores diag.
            classe.tropa.diag = true;
            classe.tropa.FindSelectableNull(1, true, bolsinhaDeTropas.tropasNaBolsinha);
            if(alvo.distance <= 1)
            {
                bolsinhaDeTropas.DeployTropa(alvo);
            }
        }
        else if(bolsinhaDeTropas.tropasNaBolsinha <= 0)
        {
            base.UsaHabilidade(alvo);
            bolsinhaDeTropas.Reset();
        }
    }
}

/*
 * Fireball ability. While UsandoHabilidade is set, each frame marks tiles within x of the caster.
 * A left click on a troop whose tile is in range broadcasts TropaAtivaHabilidade with the caster's
 * and target's coordinates. UsaHabilidade plays the animations, schedules the fire effect and, on
 * the owning client only, rolls one attack against the target and one against each of up to y of
 * its allies, broadcasting each outcome.
 */
using UnityEngine;
using Photon.Pun;
public class BolaDeFogo : Habilidade
{
    [Header("Props da habilidade")]
    public GameObject fireballEfx;
    private Transform spawn;

    int VidaAnt;
    private void Start()
    {
        VidaAnt = tropa.HP;
        tropa = classe.tropa;
    }
    private void Update()
    {
        // Rebuilt every frame so the text follows x and y whenever they change.
        habDesc = "Ao ativar a habilidade, você atinge um alvo que esteja a até " + x.ToString() + " casas, atingindo, além dele, até " + y.ToString() + " tropas adjacentes. Faz um único ataque para todas as tropas alvo.";
        if (VidaAnt != tropa.HP)
        {
            VidaAnt = tropa.HP;
        }
        if (UsandoHabilidade == true)
        {
            // Range is recomputed every frame while targeting, so the inRange check below uses
            // fresh tiles.
            tropa.FindInRangeTiles(x);
            RaycastHit hit;
            if (Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {

                if (hit.collider.GetComponent<Tropa>() != null)
                {
                    Tropa hitTeste = hit.collider.GetComponent<Tropa>();

                    if (hitTeste.actualTile.inRange == true)
                    {
                        BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column, hitTeste.actualTile.row, hitTeste.actualTile.column);
                    }
                }
            }
        }
    }
    public override void UsaHabilidade(Tile alvo)
    {
        // Queime runs 1.69 s later. spawn is set a few lines below in this same call, so the
        // effect appears at this target.
        Invoke("Queime", 1.69f);
        
        tropa.animator.SetTrigger("Habilidade");
        alvo.tropa.animator.SetTrigger("Defense");
        spawn = alvo.tropa.transform;
        // Dice are rolled only where the view is mine, and each result reaches every client
        // through TropaWaitAtacou, so all clients get the same outcome.
        if (BoardManager.view.IsMine)
        {
            // roll1 is shared by every target, while each ally also gets a fresh second roll.
            int roll1 = WorcMove.Roll();
            int roll2 = WorcMove.Roll();
            bool bCalcula = BoardManager.Atacou(tropa.Atk, alvo.tropa.Def, roll1, roll2);
            int i = 0;
            BoardManager.view.RPC("TropaWaitAtacou", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column, alvo.row, alvo.column, bCalcula);
            // Null entries don't count toward y. With y = 2 and three non-null allies, only the
            // first two are attacked.
            foreach (Tropa t in alvo.tropa.tropasAliadas)
            {
                if (t != null)
                {
                    if (i < y)
                    {
                        bCalcula = BoardManager.Atacou(tropa.Atk, t.Def, roll1, WorcMove.Roll());
                        BoardManager.view.RPC("TropaWaitAtacou", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column, t.actualTile.row, t.actualTile.column, bCalcula);
                        i++;
                    }
                }
            }
        }
            base.UsaHabilidade(alvo);
    }
    private void Queime()
    {
        // Passing spawn as the parent attaches the effect to the target troop's transform.
        Instantiate(fireballEfx, spawn);
    }
}

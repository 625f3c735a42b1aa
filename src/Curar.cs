/*
 * Healing ability. While active, each frame asks every client through an RPC to mark tiles within
 * y of the healer. A click on an in-range troop below its VidaMax broadcasts TropaAtivaHabilidade.
 * UsaHabilidade then animates, shows "+x" feedback, raises HP by x up to the cap and ends through
 * the base class.
 */
using UnityEngine;
using Photon.Pun;
public class Curar : Habilidade
{
    int VidaAnt;
    private void Start()
    {
        VidaAnt = tropa.HP;
        tropa = classe.tropa;
    }
    private void Update()
    {
        habDesc = "Ao usar a habilidade, você cura " + x.ToString() + " pontos de HP de um alvo a até " + y.ToString() + " casas de distância.";
        if (VidaAnt != tropa.HP)
        {
            VidaAnt = tropa.HP;
        }
        if(UsandoHabilidade == true)
        {
            // This RPC is sent on every frame that targeting is active.
            BoardManager.view.RPC("FindInRangeForTropa", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column, y);
            RaycastHit hit;
            if (Input.GetMouseButtonUp(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {

                if (hit.collider.GetComponent<Tropa>() != null)
                {
                    Tropa hitTeste = hit.collider.GetComponent<Tropa>();

                    // Troops already at full HP are rejected. The side of the troop is not
                    // checked.
                    if (hitTeste.HP < hitTeste.classe.VidaMax)
                    {
                        if (hitTeste.actualTile.inRange)
                        {
                            BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column, hitTeste.actualTile.row, hitTeste.actualTile.column);
                        }
                    }
                }
            }
        }
    
    }

    public override void UsaHabilidade(Tile alvo)
    {
        classe.tropa.animator.SetTrigger("Habilidade");
        classe.tropa.transform.LookAt(alvo.tropa.transform);
        AttackFeedback.FeedBack("+ " + x.ToString(), alvo.tropa.feedbackPos, alvo.tropa.playerNum);
        // Clamped to the target's cap. With HP 3, x 2 and VidaMax 4 this gives min(5,4) = 4, while
        // the feedback still reads "+ 2".
        alvo.tropa.HP = Mathf.Min(alvo.tropa.HP + x, alvo.tropa.classe.VidaMax);
        base.UsaHabilidade(alvo);
    }
}

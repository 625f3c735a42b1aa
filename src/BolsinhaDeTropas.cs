/*
 * Pouch that lets a flying troop carry allies, driven together with VooDeCombate. Carried
 * GameObjects sit in a stack in tropas. During collection, clicks on own troops marked closeEnough
 * broadcast TropaAtivaHabilidade, and ColetaTropa hides and pushes them. When every eligible ally
 * is carried or the pouch is full, DesativarColeta switches to walking. OnMoveToTile moves the
 * carrier and enters unloading, where clicks on selectable tiles lead to DeployTropa popping the
 * last one. Reset restores the diagonal flag and disables the component.
 */
using UnityEngine;
using Photon.Pun;
public class BolsinhaDeTropas : MonoBehaviour
{
    public Classe classe;
    /// <summary>
    /// Filled from index 0 in pickup order. tropasNaBolsinha is both the count and the next free
    /// slot.
    /// </summary>
    public GameObject[] tropas = new GameObject [10];
    public int tropasNaBolsinha;
    /// <summary>
    /// Set every frame by VooDeCombate from its x.
    /// </summary>
    public int capacidade;
    /// <summary>
    /// Number of eligible allies, counting those already carried.
    /// </summary>
    public int tropasPresentes;
    public bool coletando;
    public bool despejando;
    public bool andando;
    /// <summary>
    /// The diagonal-move flag saved at Start. VooDeCombate turns diag on while unloading, and Reset
    /// puts this value back.
    /// </summary>
    private bool oldDiag;
    /// <summary>
    /// Vertical offset above the tile's position when a carried troop is placed.
    /// </summary>
    public float altura;

    void Start()
    {
        classe = GetComponent<Classe>();
        oldDiag = classe.tropa.diag;
        tropasNaBolsinha = 0;
    }

    public void Reset()
    {
        coletando = false;
        andando = false;
        despejando = false;
        classe.tropa.diag = oldDiag;
        enabled = false;
    }
    void Update()
    {
        if(classe.tropa.moving || classe.enabledHabilidade.andando)
        {
            // Hands the walking flag to the ability once, then clears it here.
            if (andando == true && classe.enabledHabilidade.UsandoHabilidade)
            {
                classe.enabledHabilidade.andando = true;
                andando = false;
            }
            else if (coletando == true)
            {
                if (!classe.enabledHabilidade.coletando)
                {
                    // Collection ends when all eligible allies are carried or the pouch is full.
                    // Example: capacity 2 and three adjacent allies; after two pickups the counts
                    // match capacidade, and tropasPresentes drops to 2.
                    if (tropasNaBolsinha == tropasPresentes || tropasNaBolsinha == capacidade)
                    {
                        tropasPresentes = tropasNaBolsinha;
                        DesativarColeta();
                    }
                }
            }
            
        }

        RaycastHit hit;
        if (Input.GetMouseButtonUp(0) && classe.enabledHabilidade.UsandoHabilidade && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            // Pickup clicks are ignored once there is no room or no eligible ally left.
            if(tropasNaBolsinha < tropasPresentes && tropasNaBolsinha < capacidade)
            {
                // The tag "P" + playerNum matches only troops of the carrier's own side.
                if (hit.collider.tag == "P" + classe.tropa.playerNum)
                {
                    if (coletando)
                    {
                        Tropa hitTeste = hit.collider.GetComponent<Tropa>();

                        if (hitTeste.closeEnough == true)
                        {
                            BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, classe.tropa.actualTile.row, classe.tropa.actualTile.column, hitTeste.actualTile.row, hitTeste.actualTile.column);
                        }
                    }
                }
            }
            
            // Tile clicks are handled even during collection, because the ability treats an empty
            // tile as the end of pickup.
            if(hit.collider.tag == "Tile")
            {
                Tile hitTile = hit.collider.GetComponent<Tile>();
                if (hitTile == null)
                {
                    return;
                }

                if (hitTile.selectable)
                {
                    if (despejando)
                    {
                        BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, classe.tropa.actualTile.row, classe.tropa.actualTile.column, hitTile.row, hitTile.column);
                        // When both counters are already zero, the same RPC is sent a second time
                        // for this tile.
                        if (tropasNaBolsinha == 0 && tropasPresentes == 0)
                        { BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, classe.tropa.actualTile.row, classe.tropa.actualTile.column, hitTile.row, hitTile.column); }
                    }
                    else BoardManager.view.RPC("TropaAtivaHabilidade", RpcTarget.All, classe.tropa.actualTile.row, classe.tropa.actualTile.column, hitTile.row, hitTile.column);
                }
                
            }
        }
    }

    public void DesativarColeta()
    {
        // Reselects the carrier and marks its tile blue. Setting andando lets the next Update hand
        // walking to the ability.
        classe.tropa.player.tropaSelecionada = classe.gameObject;
        classe.tropa.GetCurrentTile(Color.blue);
        classe.enabledHabilidade.coletando = false;
        coletando = false;
        andando = true;
    }

    public void ColetaTropa(Tropa alvo)
    {
        tropas[tropasNaBolsinha] = alvo.gameObject;
        // Carried troops are hidden until deployed.
        alvo.gameObject.SetActive(false);
        tropasNaBolsinha++;
    }

    public void DeployTropa(Tile t)
    {
        // Pops the most recently collected troop. localPosition gets the tile's world coordinates
        // plus altura, so a tile at (3,0,5) with altura 0.5 gives (3,0.5,5).
        tropas[tropasNaBolsinha - 1].transform.localPosition = new Vector3(t.transform.position.x, t.transform.position.y + altura  , t.transform.position.z);
        tropas[tropasNaBolsinha - 1].SetActive(true);
        // Cleared so the troop can't be picked up again until it is marked eligible anew.
        tropas[tropasNaBolsinha - 1].GetComponent<Tropa>().closeEnough = false;
        tropas[tropasNaBolsinha - 1] = null;
        tropasPresentes--;
        tropasNaBolsinha--;
        // Once empty, unloading stops, so the next tile RPC reaches VooDeCombate's finishing
        // branch.
        if(tropasNaBolsinha <= 0)
        {
            despejando = false;
        }

    }
    public void OnMoveToTile(Tile t)
    {
        classe.tropa.selecionada = true;
        classe.tropa.player.tropaSelecionada = classe.gameObject;
        classe.tropa.GetCurrentTile(Color.blue);
        classe.tropa.MoveToTile(t);
        classe.enabledHabilidade.andando = false;

        // Moving after collection puts the pouch in unloading mode for the next tile clicks.
        despejando = true;
    }

    public void VerificaState()
    {
        
    }
}

/*
 * Drives one player's side of the match. At Start it claims every Tropa tagged "P" plus its
 * playerNum. During its turn it recolors its troops once, then turns left clicks into selections.
 * Clicking an own troop selects it, asks every client through BoardManager's RPC to find paths
 * from its tile, shows it in UIManager and logs the event; clicking an enemy only shows its stats.
 * TurnManager calls TurnReset, TryAgain and CancelarSelecao between turns, and a dying Tropa calls
 * PerdeuTropa, which feeds the loss check at the end of Update.
 */
using UnityEngine;
using Photon.Pun;

public class Jogador : MonoBehaviour
{
    public Vector4 P1color = new Vector4(0f, 0f, 1f, 0.5f);
    public Vector4 P2color = new Vector4(1f, 0f, 0f, 0.5f);
    public string playerNum;
    private string PlayerN;
    public string enemyNum;
    /// <summary>
    /// Fixed capacity of ten. Start fills the slots in the order FindObjectsOfType returns matching
    /// troops, and numDeTropas ends up as the number of filled slots.
    /// </summary>
    public GameObject[] tropas = new GameObject[10]; 
    public int numDeTropas;
    public GameObject tropaSelecionada;
    /// <summary>
    /// VerificaTropas sets this and TryAgain clears it, so the troop recoloring runs once per turn
    /// rather than every frame.
    /// </summary>
    private bool initTurn = false;

    public bool turn = false;
    public bool perdeu = false;    

    public BolsaDeTropas bolsa;
    public UIManager mngUI;
    public Tropa me;
    private PhotonView view;
    void Start()
    {
        view = GetComponent<PhotonView>();

        bolsa = GetComponent<BolsaDeTropas>();

        PlayerN = playerNum;

        mngUI = FindObjectOfType<UIManager>();
        int c = 0;
        foreach (Tropa tropa in FindObjectsOfType<Tropa>())
        {
            // Troops are matched by tag, e.g. playerNum "2" claims objects tagged "P2".
            if (tropa.tag == "P" + playerNum)
            {
                tropa.player = this;
                tropas[c] = tropa.gameObject;
                c++;
                numDeTropas = c;
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (turn)
        {
            if (tropaSelecionada == null)
            {
                if (!initTurn)
                {
                    VerificaTropas();
                }                                                                                        
            }
            else if (tropaSelecionada.GetComponent<Tropa>().classe.enabledHabilidade.UsandoHabilidade)
            {
                // While the selected troop is using an ability, all click handling and the loss
                // check below are skipped for this frame.
                return;
            }

            // The recoloring above runs on every client, but only the owning client reads mouse
            // input.
            if (view.IsMine && Input.GetMouseButtonUp(0))
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                {                                        
                    if (hit.collider.tag == "P" + playerNum)
                    {                       
                        if(tropaSelecionada != null)
                        {
                            // Once a troop is chosen, switching to another is refused during the
                            // attack phase or while it is using an ability.
                            if(TurnManager.isAtkTurn || tropaSelecionada.GetComponent<Tropa>().usandoHabilidade)
                            {
                                return;
                            }
                            // The old troop must be unmarked so its Tropa stops reading clicks.
                            tropaSelecionada.GetComponent<Tropa>().selecionada = false;
                        }                        
                        tropaSelecionada = hit.collider.gameObject;
                        if (tropaSelecionada.tag == "P1")
                        {
                            tropaSelecionada.GetComponent<WorcMove>().GetCurrentTile(Color.blue);
                        }
                        else
                        {
                            tropaSelecionada.GetComponent<WorcMove>().GetCurrentTile(Color.red);
                        }
                        tropaSelecionada.GetComponent<Tropa>().selecionada = true;
                        Tile t = tropaSelecionada.GetComponent<Tropa>().actualTile;

                        
                        // Identifies the troop by its tile's row and column so every client
                        // resolves the same piece.
                        BoardManager.view.RPC("FindPathForTropa", RpcTarget.All, t.row, t.column);

                        mngUI.ViewTropa(tropaSelecionada.GetComponent<Tropa>());

                        // The log text is placed on EventManager before the event fires, so
                        // listeners read it from there.
                        EventManager.EM.s = this.name + " selecionou a " + tropaSelecionada.name;
                        EventManager.EM.OnHighLight.Invoke();
                    }
                    else if(hit.collider.tag == "P" + enemyNum)
                    {
                        if(tropaSelecionada != null)
                        {
                            if(TurnManager.isAtkTurn || tropaSelecionada.GetComponent<Tropa>().usandoHabilidade)
                            {
                                return;
                            }
                            tropaSelecionada.GetComponent<Tropa>().selecionada = false;
                        } 
                        // The enemy becomes tropaSelecionada but is never marked selecionada, so
                        // its Tropa input handling stays off; this view only shows information.
                        tropaSelecionada = hit.collider.gameObject; 
                        if (tropaSelecionada.tag == "P1")
                        {                            
                            tropaSelecionada.GetComponent<WorcMove>().GetCurrentTile(Color.blue);
                        }
                        else
                        {
                            tropaSelecionada.GetComponent<WorcMove>().GetCurrentTile(Color.red);
                        }  

                        mngUI.ViewTropa(tropaSelecionada.GetComponent<Tropa>());                                              
                    }
                }
            }
        }
        
        // Decrementing to -1 makes this branch run only once after the last troop dies.
        if(numDeTropas == 0)
        {
            perdeu = true;
            numDeTropas -= 1;
            CancelarSelecao();
        }        
    }

    /// <summary>
    /// Paints every active troop's tile gray and refreshes its engajado flag, then lets
    /// MinhasTropas paint the final state colors over it.
    /// </summary>
    public void VerificaTropas()
    {        
        initTurn = true;
        foreach (GameObject tropaObject in tropas)
        {
            // Empty slots, and those of troops that died, are passed over.
            if (tropaObject == null) continue;
            Tropa tropa = tropaObject.GetComponent<Tropa>();
            if (tropa != null && tropaObject.active)
            {                        
                tropa.GetCurrentTile(Color.gray);                
                tropa.engajado = tropa.VerificaEngajado();                              
            }
        }
        MinhasTropas();
    }

    public void MinhasTropas()
    {
        foreach (GameObject tropaObject in tropas)
        {
            if (tropaObject == null) continue;
            Tropa tropa = tropaObject.GetComponent<Tropa>();
            if (tropa != null && tropaObject.active)
            {
                // Priority order: green when closeEnough, else yellow when the troop already acted
                // this phase, else the player's own color.
                if (tropa.closeEnough)
                {
                    tropa.GetCurrentTile(Color.green);                    
                }                
                else if (tropa.agiu)
                {
                    tropa.GetCurrentTile(Color.yellow);
                }
                else if(playerNum == "1")
                {                    
                    tropa.player = this;
                    tropa.GetCurrentTile(Color.blue);                    
                }
                else if(playerNum == "2")
                {
                    tropa.player = this;
                    tropa.GetCurrentTile(Color.red);
                }                
            }
        }
    }

    /// <summary>
    /// Cancels any running ability and clears the highlight on every client before dropping the
    /// reference; the UI panel is hidden even when nothing was selected.
    /// </summary>
    public void CancelarSelecao()
    {
        if(tropaSelecionada != null)
        {
            Tropa tropa = tropaSelecionada.GetComponent<Tropa>();
            Tile t = tropa.actualTile;
            tropa.classe.enabledHabilidade.CancelHabilidade();
            BoardManager.view.RPC("CancelarSelecaoTropa", RpcTarget.All, t.row, t.column);
            tropaSelecionada = null;
        }        
        mngUI.EndViewTropa();
    }

    /// <summary>
    /// Clears agiu on all troops so each can act again in the new phase.
    /// </summary>
    public void TurnReset()
    {        
        foreach(GameObject tropaObject in tropas)
        {
            if (tropaObject == null) continue;
            Tropa tropa = tropaObject.GetComponent<Tropa>();
            if(tropa != null)
            {
                tropa.agiu = false;
            }
        }
    }

    /// <summary>
    /// Clears tentoAgir, which a failed disengage roll sets, and re-arms the once-per-turn recolor.
    /// </summary>
    public void TryAgain()
    {
        initTurn = false;
        foreach (GameObject tropaObject in tropas)
        {
            if (tropaObject == null) continue;
            Tropa tropa = tropaObject.GetComponent<Tropa>();
            if(tropa != null)
            {
                tropa.tentoAgir = false;
            }
        }
    }

    /// <summary>
    /// A dying Tropa calls this; when the count reaches zero, Update sets perdeu.
    /// </summary>
    public void PerdeuTropa()
    {
        numDeTropas--;        
    }

    /// <summary>
    /// Requires a selected troop. The true flag goes to every client's TropaUsaHabilidade along
    /// with the tile coordinates.
    /// </summary>
    public void OnButtonHabilidade()
    {
        Tile t = tropaSelecionada.GetComponent<Tropa>().actualTile;
        BoardManager.view.RPC("TropaUsaHabilidade", RpcTarget.All, t.row, t.column, true);       
    }
}

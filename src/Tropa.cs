/*
 * Represents a single game piece. It tracks which tile it stands on, plays its animations and,
 * while its owner has it selected, turns clicks into moves or attacks that are broadcast through
 * BoardManager's RPCs. Leaving an engagement needs a dice roll. Attacks compare attack and defense
 * totals, with special rules for rolls of 10 and 1. Results land after 4.5 seconds in coroutines,
 * which apply damage or play the defense and then end the turn through TropasManager. At zero HP
 * the death animation plays once; 4.5 seconds later the owner's troop count drops and the object
 * is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class Tropa : WorcMove
{
    [Header("-- STATS --")]
    public int tier;
    public int HP;
    public int Atk;
    public int Def;
    public int Move;

    /// <summary>
    /// Added to Def and Atk in the combat totals that Ataque computes.
    /// </summary>
    public int BonusDef;
    public int BonusAtk;

    [Header("-- EXTERNAL OBJECTS --")]
    public Classe classe;
    public Animator animator;
    public GameObject feedbackPos;
    /// <summary>
    /// Update keeps this current and also keeps the tile's tropa field pointing back at this
    /// troop.
    /// </summary>
    public Tile actualTile;

    [Header("-- PLAYER --")]
    public Jogador player;

    void Start()
    {
        agiu = false;
        // Looked up on this object or a parent; it supplies damage values and the active ability.
        classe = GetComponentInParent<Classe>();
        Init();  
    }

    void Update()
    {
        Debug.DrawRay(transform.position, transform.forward);
        // A downward ray of one unit finds the tile underneath. The old tile's back reference is
        // cleared first, so only one tile points at this troop.
        if(Physics.Raycast(transform.position, -Vector3.up, out RaycastHit hit, 1f)){
            if(this.actualTile != null)
            {
                actualTile.tropa = null;
            }                      
            actualTile = hit.transform.GetComponent<Tile>();
            this.actualTile.tropa = this;
        }        

        
        // The dead flag makes the death animation and the removal coroutine start only once, even
        // though HP stays at or below zero.
        if(HP <= 0 && !dead)
        {
            animator.SetTrigger("Dead");   
            dead = true;
            StartCoroutine(WaitingToDie());
        }
        
        
        if (selecionada)
        {
            // Clicks are read only when the troop is idle, and only if it has not acted (agiu) or
            // failed to disengage (tentoAgir) this turn. While it is moving or using an ability,
            // movement advances instead.
            if (!moving && !usandoHabilidade)
            {
                if (!agiu && !tentoAgir) 
                {
                    CheckMouse();
                }
            }
            else
            {
                base.Move();
            }

            if(moving)            
                animator.SetBool("Walking", true);            
            else
                animator.SetBool("Walking", false);
        }
    }


    private void CheckMouse() 
    {
        if(Input.GetMouseButtonUp(0))
        {
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                if(hit.collider.tag == "Tile")
                { 
                    if(TurnManager.isMoveTurn && !this.classe.enabledHabilidade.UsandoHabilidade)
                    {
                        Tile tile = hit.collider.GetComponent<Tile>();
                        if(tile.selectable)
                        {                                  
                            // An engaged troop must roll below 3 to leave. On failure, tentoAgir
                            // blocks further tries until TryAgain clears it at the turn change,
                            // and the selection is dropped.
                            if (engajado)
                            {
                                int teste = Roll();
                                if (teste < 3)
                                {
                                    AttackFeedback.FeedBack("Você desengajou e pode se mover: " + teste, feedbackPos, playerNum);
                                    EventManager.EM.s = this.name + " se moveu para " + tile.row + " coluna " + tile.column;
                                    EventManager.EM.OnMove.Invoke();
                                    BoardManager.view.RPC("TropaMoveToTile", RpcTarget.All, actualTile.row, actualTile.column, tile.row, tile.column);                                    
                                }
                                else
                                {
                                    tentoAgir = true;                                                                        
                                    player.CancelarSelecao();                                    
                                    AttackFeedback.FeedBack("Você falhou e não pode se mover: " + teste, feedbackPos, playerNum);
                                }                                
                            }
                            else
                            {
                                BoardManager.view.RPC("TropaMoveToTile", RpcTarget.All, actualTile.row, actualTile.column, tile.row, tile.column);
                                EventManager.EM.s = this.name + " se moveu para " + tile.row + " coluna " + tile.column;
                                EventManager.EM.OnMove.Invoke();                               
                            }                            
                        }
                    }
                    else if(!this.classe.enabledHabilidade.UsandoHabilidade)
                    {
                        // In the attack phase, clicking a tile only shows this message, unless an
                        // ability is in use.
                        AttackFeedback.FeedBack("Você não pode se mover no turno de ataque.", feedbackPos, playerNum);                             
                    }                    
                }
                else if(hit.collider.tag == "P" + enemyNum)
                {                    
                    Engajamento catchEngajamento = hit.collider.GetComponentInChildren<Engajamento>();
                    Tropa catchTropa = hit.collider.GetComponent<Tropa>();                    
                    
                    if(TurnManager.isAtkTurn)
                    {
                        if (catchTropa.actualTile.attackable)
                        {
                            // Both dice are rolled here on the acting client and sent along, so
                            // every client resolves the fight with the same numbers.
                            int atkRoll = Roll();
                            int defRoll = Roll();
                            BoardManager.view.RPC("TropaAttackEnemy", RpcTarget.All, 
                                                        actualTile.row, actualTile.column, 
                                                        catchTropa.actualTile.row, catchTropa.actualTile.column, 
                                                        atkRoll, defRoll);
                        }
                        else
                        {                            
                            // The message appears over the target's Engajamento child object.
                            AttackFeedback.FeedBack("Você não pode atacar o inimigo.", catchEngajamento.gameObject, playerNum);
                        }
                    }
                    else
                    {                        
                        AttackFeedback.FeedBack("Você não pode atacar no turno de movimento.", feedbackPos, playerNum);
                    }
                }
                       
            }
        }
    }

    /// <summary>
    /// Applies the hit. Damage is classe.dano plus classe.bonusDano: e.g. 3 and 1 take a target
    /// from 10 HP to 6 and show "-4". With hab true the turn is not ended here.
    /// </summary>
    public void AtaqueSucesso(Tropa tropa, bool hab)
    {
        EventManager.EM.s = this.name + " atacou " + tropa.name;
        EventManager.EM.OnAttack.Invoke();
        this.classe.atacando = true;
        this.classe.alvo = tropa;
        tropa.HP -= (this.classe.dano + this.classe.bonusDano);                                                
        tropa.animator.SetTrigger("Damaged");                                
        this.classe.atacando = false;
        AttackFeedback.FeedBack("-" + (this.classe.dano + this.classe.bonusDano).ToString(), tropa.feedbackPos, tropa.playerNum);

        if(!hab)
        {                
            TropasManager.EndTurn(this, true);
        }                                                  
    }

    /// <summary>
    /// The defender plays its defense animation and the miss text shows over the attacker; like
    /// AtaqueSucesso, it ends the turn only when hab is false.
    /// </summary>
    public void DefesaSucesso(Tropa tropa, bool hab)
    {
        tropa.animator.SetTrigger("Defense");
        AttackFeedback.FeedBack("Errooou!!", feedbackPos, playerNum);

        if(!hab)
        {            
            TropasManager.EndTurn(this, true);
        }
    }


    /// <summary>
    /// Checks run in order: an attack roll of 10 wins unless the defense roll is also 10; an attack
    /// roll of 1 loses; a defense roll of 1 loses; otherwise the totals decide, and ties go to the
    /// defender. Example: Atk 4, BonusAtk 1 and roll 6 give 11, against Def 5, BonusDef 0 and roll
    /// 6, also 11, so the defense holds.
    /// </summary>
    public void Ataque(Tropa tropa, int AtkRoll, int DefRoll)
    {             
        //Rodar dados (jogador altera os valores de cada ataque (Roll() + bônus)
        animator.SetTrigger("Attack");
        tropa.animator.SetTrigger("Defense");        
        int myRes = this.Atk + this.BonusAtk + AtkRoll;        
        int catchRes = tropa.Def + tropa.BonusDef + DefRoll;        
        
        // Both pieces turn to face each other before the animations play.
        this.transform.LookAt(tropa.transform);
        tropa.transform.LookAt(this.transform);           
        //Verificar Crítico e Erro 
        if(AtkRoll == 10)
        {
            if (DefRoll == 10)
            {
                if(AtkRoll == DefRoll)
                {
                    AttackFeedback.FeedBack("Crito: " + AtkRoll, feedbackPos, playerNum);
                    AttackFeedback.FeedBack("Crito: " + DefRoll, tropa.feedbackPos, tropa.playerNum);
                    StartCoroutine(WaitToDefend(tropa, false));
                }                                
            }
            else
            {                                
                AttackFeedback.FeedBack("Crito", feedbackPos, playerNum);
                AttackFeedback.FeedBack(DefRoll.ToString(), tropa.feedbackPos, tropa.playerNum);
                StartCoroutine(WaitToAttack(tropa, false));
            }            
        }
        else if(AtkRoll == 1)
        {            
            AttackFeedback.FeedBack("Erro Feio", feedbackPos, playerNum);            
            StartCoroutine(WaitToDefend(tropa, false));
        }
        else if (DefRoll == 1)
        {                        
            AttackFeedback.FeedBack("Erro Rude", tropa.feedbackPos, tropa.playerNum);            
            StartCoroutine(WaitToAttack(tropa, false));
        }
        else
        {
            //Verificar Sucesso
            if (myRes > catchRes)
            {                
                AttackFeedback.FeedBack(AtkRoll + " + " + (this.Atk + this.BonusAtk), feedbackPos, playerNum);
                AttackFeedback.FeedBack(DefRoll + " + " + (tropa.Def + tropa.BonusDef), tropa.feedbackPos, tropa.playerNum);
                StartCoroutine(WaitToAttack(tropa, false));
            }
            else if (catchRes >= myRes)
            {                                
                AttackFeedback.FeedBack(AtkRoll + " + " + (this.Atk + this.BonusAtk), feedbackPos, playerNum);
                AttackFeedback.FeedBack(DefRoll + " + " + (tropa.Def + tropa.BonusDef), tropa.feedbackPos, tropa.playerNum);
                StartCoroutine(WaitToDefend(tropa, false));                
            }
        }
        // These flags are set at once, while the outcome still waits in a coroutine, so the troop
        // stops taking clicks immediately.
        atacando = true;
        agiu = true;        
    }

    public IEnumerator WaitToAttack(Tropa tropaAlvo, bool hab)
    {
        // The wait lets the attack animation and the roll texts play before damage is applied.
        yield return new WaitForSeconds(4.5f);
        atacando = false;
        AtaqueSucesso(tropaAlvo, hab);
    }

    public IEnumerator WaitToDefend(Tropa tropaAlvo, bool hab)
    {
        yield return new WaitForSeconds(4.5f);        
        DefesaSucesso(tropaAlvo, hab);
    }
    
    /// <summary>
    /// Waits for the death animation, then lowers the owner's count; Jogador flags the loss when
    /// that count reaches zero.
    /// </summary>
    IEnumerator WaitingToDie()
    {
        yield return new WaitForSeconds(4.5f);
        player.PerdeuTropa();
        Destroy(this.gameObject);
    }
}

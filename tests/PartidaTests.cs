/*
 * Each test starts from a freshly loaded match, built by the start's own scene code, and plays it
 * with clicks, buttons and frames through the engine stand-in. The game keeps static state, so the
 * tests run one at a time.
 */
using System.IO;
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PartidaTests
{
    /// <summary>
    /// Holds everything the game writes to the console, because the constructor redirects
    /// Console.Out here; tests search it for log lines.
    /// </summary>
    private readonly StringWriter saida = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from scene 1 freshly loaded
    /// with the dice seeded. Static state such as Host.quit is not reset by this.
    /// </summary>
    public PartidaTests()
    {
        System.Console.SetOut(saida);
        Cenas.Registra();
        SceneManager.LoadScene(0);
        Host.Frame();
        // The opening roll is then 3, which gives player 1 the first turn.
        Random.InitState(1);
        SceneManager.LoadScene(1);
        Program.Espera(0.1f);
    }

    /// <summary>
    /// First throws InvalidOperationException when no troop has the name, for instance after the
    /// troop is destroyed.
    /// </summary>
    private static Tropa T(string nome) { return Object.FindObjectsOfType<Tropa>().First(t => t.name == nome); }
    /// <summary>
    /// Row first, then column. A row is the z coordinate and a column the x coordinate, as Poe
    /// shows.
    /// </summary>
    private static Tile Tile(int r, int c) { return BoardManager.GetTile(r, c); }
    /// <summary>
    /// Assert.Contains on this array needs a whole text to match, not a part of one.
    /// </summary>
    private static string[] Textos() { return Object.FindObjectsOfType<TextMeshPro>().Select(t => t.text).ToArray(); }
    private static UIManager UI() { return Object.FindObjectOfType<UIManager>(); }

    /// <summary>
    /// x is the board column and z the row, because the stub camera turns screen point (x, y) into
    /// a downward ray at board (x, z = y). So Clique(1, 2) hits Berserker 1 at row 2, column 1.
    /// </summary>
    private static void Clique(float x, float z)
    {
        Host.Click(x, z);
        Host.Frame();
    }

    private static void Passar(int vezes = 1)
    {
        for (int i = 0; i < vezes; i++) Host.Button(() => NetworkController.NC.jogadorN.CallRPCTurnPass());
    }

    private static void Habilidade()
    {
        Host.Button(() => TurnManager.players.First(p => p.turn).OnButtonHabilidade());
    }

    private static void Poe(string nome, int r, int c)
    {
        // For example, Poe("Berserker 2", 3, 1) gives (1, 0.5, 3), next to Berserker 1 at row 2,
        // column 1.
        T(nome).transform.position = new Vector3(c, 0.5f, r);
        Host.Frame();
    }

    // The rolls go as the clicking client would send them.
    private static void Ataca(Tropa tropa, Tropa alvo, int atkRoll, int defRoll)
    {
        // The stub PhotonView invokes the RPC at once, so the attack starts inside this call, even
        // in the move phase.
        BoardManager.view.RPC("TropaAttackEnemy", RpcTarget.All, tropa.actualTile.row, tropa.actualTile.column,
            alvo.actualTile.row, alvo.actualTile.column, atkRoll, defRoll);
    }

    [Fact]
    public void MenuIniciaVoltaEFecha()
    {
        // Going back to the menu is expected to remove the board. Starting again must bring it
        // back with exactly one EventManager.
        Host.Button(() => Object.FindObjectOfType<Menu>().VoltarMenu());
        Assert.Null(Object.FindObjectOfType<BoardManager>());
        Host.Button(() => Object.FindObjectOfType<Menu>().IniciarJogo());
        Assert.NotNull(Object.FindObjectOfType<BoardManager>());
        Assert.Single(Object.FindObjectsOfType<EventManager>());
        Host.Button(() => Object.FindObjectOfType<Menu>().FecharJogo());
        Assert.True(Host.quit);
        // Host.quit is static and outlives this test, so it is reset here for the tests that
        // follow.
        Host.quit = false;
    }

    [Fact]
    public void PartidaComecaComOsDoisJogadores()
    {
        Assert.Equal(EnumJogador.Jogador1, NetworkController.NC.jogadorN.numJogador);
        Assert.Equal("Player 1", TurnManager.players[0].tag);
        Assert.Equal("Player 2", TurnManager.players[1].tag);
        Assert.True(Object.FindObjectOfType<TurnManager>().enabled);
        Assert.True(TurnManager.players[0].turn);
        Assert.False(TurnManager.players[1].turn);
        Assert.True(TurnManager.SetandoTropas && TurnManager.isMoveTurn);
        Assert.Equal(6, TurnManager.players[1].numDeTropas);
        Assert.Same(TurnManager.players[0], NetworkController.NC.jogadorN.jogador);
        // Reloading with seed 0 is expected to give the first turn to player 2.
        Random.InitState(0);
        SceneManager.LoadScene(1);
        Program.Espera(0.1f);
        Assert.True(TurnManager.players[1].turn && !TurnManager.isPlayerOne);
        Assert.False(TurnManager.players[0].turn);
    }

    [Fact]
    public void TurnosPosicionamentoEFases()
    {
        // The flag is set so a later assertion can show that it is cleared when the attack phase
        // begins.
        T("Berserker 2").agiu = true;
        Passar();
        Assert.True(TurnManager.SetandoTropas);
        // Trace: two passes end placement. The move phase then takes ten more (one to player 2,
        // eight, one into attack), and the attack phase takes ten. So twelve passes from the start
        // reach the first attack turn.
        Passar();
        Assert.False(TurnManager.SetandoTropas);
        Assert.True(TurnManager.players[0].turn);
        Passar();
        Assert.True(TurnManager.players[1].turn);
        Passar(8);
        Assert.True(TurnManager.isMoveTurn);
        Passar();
        Assert.True(TurnManager.isAtkTurn);
        Assert.False(T("Berserker 2").agiu);
        Passar(10);
        Assert.True(TurnManager.isMoveTurn);
    }

    [Fact]
    public void SelecionaPropriaTropaEVeInimiga()
    {
        // Tile (4,1), two rows ahead, is expected to be reachable. Tile (5,1) holds Berserker 2,
        // as the click at (1, 5) shows.
        Clique(1, 2);
        Assert.True(T("Berserker 1").selecionada);
        Assert.Equal(Color.blue, Tile(2, 1).color);
        Assert.True(Tile(4, 1).selectable);
        Assert.False(Tile(5, 1).selectable);
        Assert.Equal("Berserker 1", UI().nome.text);
        Assert.Contains("Jogador1(Clone) selecionou a Berserker 1", saida.ToString());
        // Clicking the enemy is expected to leave no troop selected, yet the panel shows the
        // enemy's name.
        Clique(1, 5);
        Assert.False(T("Berserker 1").selecionada);
        Assert.False(T("Berserker 2").selecionada);
        Assert.Equal("Berserker 2", UI().nome.text);
    }

    [Fact]
    public void InicioDoTurnoRecoloreETrocaRecusadaNoAtaque()
    {
        Clique(1, 2);
        Clique(1, 3);
        Program.Espera(1);
        T("Medico 1").closeEnough = true;
        Passar(3);
        // After three passes, on player 2's turn, Berserker 2's tile (5,1) is expected red. After
        // the fourth, on player 1's turn, the moved Berserker 1 at (3,1) is expected yellow,
        // Medico 1 at (2,5) green and Endurancer 1 at (2,2) blue.
        Assert.Equal(Color.red, Tile(5, 1).color);
        Passar();
        Assert.Equal(Color.yellow, Tile(3, 1).color);
        Assert.Equal(Color.green, Tile(2, 5).color);
        Assert.Equal(Color.blue, Tile(2, 2).color);
        Passar(9);
        Assert.True(TurnManager.isAtkTurn);
        // In the attack turn, after Endurancer 1 is selected, a click on the own InfDeMaca 1 at
        // (2,3) is expected to leave the selection unchanged.
        Clique(2, 2);
        Clique(3, 2);
        Assert.True(T("Endurancer 1").selecionada);
        Assert.False(T("InfDeMaca 1").selecionada);
    }

    [Fact]
    public void MoveParaTileAlcancavel()
    {
        Clique(1, 2);
        Clique(1, 4);
        Program.Espera(1);
        Assert.Equal(new Vector3(1, 0.5f, 4), T("Berserker 1").transform.position);
        Assert.Same(Tile(4, 1), T("Berserker 1").actualTile);
        Assert.True(T("Berserker 1").agiu);
        Assert.Equal(1, TurnManager.exSetado);
        Assert.Contains("Berserker 1 se moveu para 4 coluna 1", saida.ToString());
    }

    [Fact]
    public void TropaEngajadaRolaParaSair()
    {
        // Four passes end placement and bring the move turn back to player 1.
        Poe("Berserker 2", 3, 1);
        Passar(4);
        // Seed 0 makes the roll fail. A second try in the same turn leaves the troop on row 2, and
        // seed 14 on the next own turn lets it reach row 1.
        Random.InitState(0);
        Clique(1, 2);
        Clique(1, 1);
        Assert.True(T("Berserker 1").tentoAgir);
        Assert.Null(TurnManager.players[0].tropaSelecionada);
        Assert.Contains("Você falhou e não pode se mover: 8", Textos());
        Clique(1, 2);
        Clique(1, 1);
        Program.Espera(1);
        Assert.Equal(2f, T("Berserker 1").transform.position.z);
        Passar(2);
        Random.InitState(14);
        Clique(1, 2);
        Clique(1, 1);
        Program.Espera(1);
        Assert.Equal(1f, T("Berserker 1").transform.position.z);
        Assert.Contains("Você desengajou e pode se mover: 1", Textos());
    }

    [Fact]
    public void AtaqueAcertaDepoisDeQuatroSegundos()
    {
        Poe("Berserker 2", 3, 1);
        Passar(12);
        Random.InitState(2);
        Clique(1, 2);
        Clique(1, 3);
        Assert.True(T("Berserker 1").agiu);
        // The damage lands between 4.4 and 4.6 seconds after the click, after which the turn
        // passes to player 2.
        Program.Espera(4.4f);
        Assert.Equal(6, T("Berserker 2").HP);
        Program.Espera(0.2f);
        Assert.Equal(3, T("Berserker 2").HP);
        Assert.Contains("-3", Textos());
        Assert.True(TurnManager.players[1].turn);
    }

    [Fact]
    public void AtacouSegueAsRegrasDeAtaque()
    {
        Poe("Berserker 2", 3, 1);
        int[][] rolagens = { new[] { 10, 10 }, new[] { 10, 5 }, new[] { 1, 9 }, new[] { 2, 1 }, new[] { 6, 7 }, new[] { 5, 7 }, new[] { 9, 8 } };
        foreach (int[] r in rolagens)
        {
            T("Berserker 2").HP = 6;
            Program.Espera(0.1f);
            Ataca(T("Berserker 1"), T("Berserker 2"), r[0], r[1]);
            // Waiting 4.6 seconds passes the moment the damage lands, so the HP shows whether the
            // hit happened; it must agree with Atacou.
            Program.Espera(4.6f);
            bool acertou = BoardManager.Atacou(T("Berserker 1").Atk, T("Berserker 2").Def, r[0], r[1]);
            Assert.Equal(acertou, T("Berserker 2").HP < 6);
        }
        // Pins Atacou for Atk 4 and Def 3, the Berserker values shown on the panel, over the same
        // seven pairs.
        Assert.Equal(new[] { false, true, false, true, false, false, true },
            rolagens.Select(r => BoardManager.Atacou(4, 3, r[0], r[1])));
    }

    [Fact]
    public void TropaMorreESemTropasJogadorPerde()
    {
        // One frame is expected to mark Berserker 1 dead and set the animator's Dead flag, which
        // the stub Animator keeps readable.
        foreach (Tropa tropa in Object.FindObjectsOfType<Tropa>().Where(t => t.tag == "P2")) tropa.HP = 0;
        T("Berserker 1").HP = 0;
        Host.Frame();
        Assert.True(T("Berserker 1").dead);
        Assert.True(T("Berserker 1").animator.GetBool("Dead"));
        Program.Espera(4.6f);
        Assert.Single(Object.FindObjectsOfType<Tropa>().Where(t => t.name == "Endurancer 1"));
        Assert.Empty(Object.FindObjectsOfType<Tropa>().Where(t => t.name == "Berserker 1"));
        Assert.Equal(5, TurnManager.players[0].numDeTropas);
        Assert.True(TurnManager.players[1].perdeu);
        // With player 2 out, twelve passes still reach the attack turn, and the round counter is
        // expected to stay 0.
        Passar(12);
        Assert.True(TurnManager.isAtkTurn);
        Assert.Equal(0, TurnManager.rodada);
    }

    [Fact]
    public void EngajamentoRegistraERemoveVizinhos()
    {
        // Berserker 2 at (3,1), InfDeMaca 2 at (3,0) and Endurancer 1 at (2,2) stand around
        // Berserker 1 at (2,1), so three entries are expected.
        Poe("Berserker 2", 3, 1);
        Poe("InfDeMaca 2", 3, 0);
        Engajamento engajamento = T("Berserker 1").GetComponentInChildren<Engajamento>();
        Assert.Equal(3, engajamento.i);
        Assert.True(engajamento.engajado);
        GameObject ultimo = engajamento.engajados[2];
        // Moving Endurancer 1 away is expected to put the former last entry into slot 0, clear
        // slot 2 and lower the count to 2.
        Poe("Endurancer 1", 0, 7);
        Assert.Equal(2, engajamento.i);
        Assert.Same(ultimo, engajamento.engajados[0]);
        Assert.Null(engajamento.engajados[2]);
        Poe("Berserker 2", 7, 7);
        Poe("InfDeMaca 2", 7, 6);
        Assert.Equal(0, engajamento.i);
        Assert.False(engajamento.engajado);
    }

    [Fact]
    public void RecusasMostramAviso()
    {
        Clique(1, 2);
        Clique(1, 5);
        Assert.Contains("Você não pode atacar no turno de movimento.", Textos());
        // Selects MestreMagoDeCombate 1 at (2,6). The second press to prepare its skill is
        // refused.
        Clique(6, 2);
        Habilidade();
        Habilidade();
        Assert.Contains("Você não pode preparar esta habilidade!", Textos());
        // Here eleven passes reach the attack turn. Moving is then refused, and so is attacking
        // Berserker 2, three rows away, whose HP stays 6.
        Passar(11);
        Clique(1, 2);
        Clique(0, 0);
        Assert.Contains("Você não pode se mover no turno de ataque.", Textos());
        Clique(1, 5);
        Assert.Contains("Você não pode atacar o inimigo.", Textos());
        Assert.Equal(6, T("Berserker 2").HP);
    }

    [Fact]
    public void HabilidadePreparaEUsaEmOutroTurno()
    {
        Tropa mago = T("MestreMagoDeCombate 1");
        BolaDeFogo bola = mago.GetComponent<BolaDeFogo>();
        // The first press prepares the skill and counts as the troop's action. The press in the
        // attack turn uses it, and the next pass leaves it prepared again.
        Clique(6, 2);
        Habilidade();
        Assert.True(bola.Preparada && mago.agiu);
        Assert.False(bola.UsandoHabilidade || mago.usandoHabilidade);
        Assert.Equal(1, TurnManager.exSetado);
        Passar(11);
        Clique(6, 2);
        Habilidade();
        Assert.True(bola.UsandoHabilidade && mago.usandoHabilidade);
        Assert.False(bola.Preparada);
        Passar();
        Assert.True(bola.Preparada);
        Assert.False(bola.UsandoHabilidade || mago.usandoHabilidade);
    }

    [Fact]
    public void BolaDeFogoAtingeAlvoEAliados()
    {
        Poe("LadySalazar 2", 6, 6);
        Clique(6, 2);
        Habilidade();
        Passar(11);
        Clique(6, 2);
        Habilidade();
        T("MestreMagoDeCombate 1").GetComponent<BolaDeFogo>().y = 1;
        Random.InitState(0);
        Clique(6, 5);
        // DestruirDepoisDe is expected under the target between 1.6 and 1.8 seconds after the
        // click. By 4.6 seconds the target, Medico 2 and LadySalazar 2 should be at 2, 2 and 4 HP.
        Program.Espera(1.6f);
        Assert.Null(T("MestreMagoDeCombate 2").GetComponentInChildren<DestruirDepoisDe>());
        Program.Espera(0.2f);
        Assert.NotNull(T("MestreMagoDeCombate 2").GetComponentInChildren<DestruirDepoisDe>());
        Program.Espera(2.8f);
        Assert.Equal(2, T("MestreMagoDeCombate 2").HP);
        Assert.Equal(2, T("Medico 2").HP);
        Assert.Equal(4, T("LadySalazar 2").HP);
    }

    [Fact]
    public void CurarCuraTropaFerida()
    {
        Curar curar = T("Medico 1").GetComponent<Curar>();
        Clique(5, 2);
        Habilidade();
        Passar(11);
        Clique(5, 2);
        Habilidade();
        T("Endurancer 1").HP = 5;
        // The click on LadySalazar 1 at (2,4) is expected to change nothing and keep the skill
        // waiting. The click on Endurancer 1 heals it, ends the skill and passes the turn.
        Clique(4, 2);
        Assert.Equal(4, T("LadySalazar 1").HP);
        Assert.True(curar.UsandoHabilidade);
        Clique(2, 2);
        Assert.Equal(6, T("Endurancer 1").HP);
        Assert.Contains("+ 2", Textos());
        Assert.False(curar.UsandoHabilidade);
        Assert.True(TurnManager.players[1].turn);
    }

    [Fact]
    public void FuriaEBerserkerSeguemOHP()
    {
        Berserker berserker = T("Berserker 1").GetComponent<Berserker>();
        Assert.Equal(1, berserker.bonusDano);
        T("Berserker 1").HP = 2;
        Host.Frame();
        Assert.Equal(2, berserker.bonusDano);
        Assert.IsType<Knockback>(berserker.enabledHabilidade);
        Assert.Equal("Knockback", berserker.habAct.name);
        Assert.False(T("Berserker 1").animator.GetBool("TresOuMais"));
        T("Berserker 1").HP = 5;
        Host.Frame();
        Assert.Equal(1, berserker.bonusDano);
        Assert.IsType<Furia>(berserker.enabledHabilidade);
        Assert.Equal("Fúria", berserker.habAct.name);
        Assert.True(T("Berserker 1").animator.GetBool("TresOuMais"));
    }

    [Fact]
    public void KnockbackEmpurraOndeHaChao()
    {
        // Berserker 2 is expected to be pushed from row 3 to row 5. Endurancer 2, on row 0, is
        // expected to stay in place.
        Poe("Berserker 2", 3, 1);
        Poe("InfDeMaca 1", 1, 3);
        Poe("Endurancer 2", 0, 3);
        T("Berserker 1").HP = 2;
        T("InfDeMaca 1").HP = 3;
        Host.Frame();
        Ataca(T("Berserker 1"), T("Berserker 2"), 10, 5);
        Ataca(T("InfDeMaca 1"), T("Endurancer 2"), 10, 5);
        Program.Espera(4.6f);
        Assert.Equal(new Vector3(1, 0.5f, 5), T("Berserker 2").transform.position);
        Assert.Equal(new Vector3(3, 0.5f, 0), T("Endurancer 2").transform.position);
    }

    [Fact]
    public void EndurancerTrocaDeHabilidadeEmDoisHP()
    {
        Endurancer endurancer = T("Endurancer 1").GetComponent<Endurancer>();
        Assert.IsType<Imobilismo>(endurancer.enabledHabilidade);
        T("Endurancer 1").HP = 2;
        Host.Frame();
        Assert.IsType<Furia>(endurancer.enabledHabilidade);
        Assert.True(endurancer.habilidades[0].enabled);
        Assert.False(endurancer.habilidades[1].enabled);
        T("Endurancer 1").HP = 5;
        Host.Frame();
        Assert.IsType<Imobilismo>(endurancer.enabledHabilidade);
    }

    [Fact]
    public void ImobilismoCresceParadoEZeraAoMover()
    {
        // Berserker 2 at (3,2) is next to Endurancer 1 at (2,2). The move RPC from (2,2) to (1,2)
        // is expected to reset both bonuses.
        Tropa endurancer = T("Endurancer 1");
        Poe("Berserker 2", 3, 2);
        Ataca(endurancer, T("Berserker 2"), 5, 5);
        Program.Espera(4.6f);
        Assert.Equal(1, endurancer.BonusAtk);
        Assert.Equal(1, endurancer.BonusDef);
        Ataca(endurancer, T("Berserker 2"), 5, 5);
        Program.Espera(4.6f);
        Assert.Equal(2, endurancer.BonusDef);
        BoardManager.view.RPC("TropaMoveToTile", RpcTarget.All, 2, 2, 1, 2);
        Host.Frame();
        Assert.Equal(0, endurancer.BonusAtk);
        Assert.Equal(0, endurancer.BonusDef);
    }

    [Fact]
    public void VooDeCombateLevaAliados()
    {
        // LadySalazar 1 at (2,4) takes InfDeMaca 1 (2,3) and Medico 1 (2,5) along, hidden, and the
        // click at (4,4) flies it there.
        Tropa lady = T("LadySalazar 1"), inf = T("InfDeMaca 1"), medico = T("Medico 1");
        Clique(4, 2);
        Habilidade();
        Program.Espera(0.1f);
        Clique(3, 2);
        Clique(5, 2);
        Assert.False(inf.gameObject.activeSelf || medico.gameObject.activeSelf);
        Clique(4, 4);
        Program.Espera(1);
        Assert.Equal(new Vector3(4, 0.5f, 4), lady.transform.position);
        Assert.Equal(2, lady.BonusAtk);
        // The first drop click, on tile (4,3), places Medico 1; the second, on (3,5), places
        // InfDeMaca 1.
        Clique(3, 4);
        Clique(5, 3);
        Assert.Equal(new Vector3(3, 0.5f, 4), medico.transform.position);
        Assert.Equal(new Vector3(5, 0.5f, 3), inf.transform.position);
        Assert.True(inf.gameObject.activeSelf && medico.gameObject.activeSelf);
        Assert.True(lady.agiu);
        Assert.False(lady.GetComponent<VooDeCombate>().UsandoHabilidade);
        Assert.Equal(1, TurnManager.exSetado);
    }

    [Fact]
    public void VerifyStatsLeOsValoresDoHP()
    {
        Curar curar = T("Medico 1").GetComponent<Curar>();
        Assert.Equal(new[] { 2, 3 }, new[] { curar.x, curar.y });
        T("Medico 1").HP = 2;
        Host.Frame();
        Assert.Equal(new[] { 1, 2 }, new[] { curar.x, curar.y });
        T("Medico 1").HP = 7;
        Host.Frame();
        Assert.Equal(new[] { 1, 2 }, new[] { curar.x, curar.y });
    }

    [Fact]
    public void TextoFlutuanteTemACorDoJogadorESome()
    {
        // Text over a player 1 troop is expected blue, and text over a player 2 troop red. After
        // 2.1 seconds no text is left.
        AttackFeedback.FeedBack("um", T("Berserker 1").feedbackPos, "1");
        AttackFeedback.FeedBack("dois", T("Berserker 2").feedbackPos, "2");
        TextMeshPro[] textos = Object.FindObjectsOfType<TextMeshPro>();
        Assert.Equal(Color.blue, textos.Single(t => t.text == "um").color);
        Assert.Equal(Color.red, textos.Single(t => t.text == "dois").color);
        Assert.Equal(new Vector3(1, 1.5f, 5), textos.Single(t => t.text == "dois").transform.position);
        Program.Espera(2.1f);
        Assert.Empty(Textos());
    }

    [Fact]
    public void PainelMostraEEsconde()
    {
        // Choosing a skill is expected to hide the tooltip, and two passes are expected to hide
        // the panel.
        Clique(1, 2);
        Assert.True(UI().painel.activeSelf);
        Assert.Equal("HP: 6 Atk: 4 Def: 3 Move: 3 Fúria Fúria", string.Join(" ", UI().vida.text, UI().ataque.text,
            UI().defesa.text, UI().movimento.text, UI().habilidade.text, UI().icone.sprite.name));
        Clique(6, 2);
        Habilidade();
        Assert.False(Object.FindObjectOfType<TooltipSystem>().tooltip.activeSelf);
        Passar(2);
        Assert.False(UI().painel.activeSelf);
    }
}

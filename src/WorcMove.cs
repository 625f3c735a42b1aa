/*
 * Base of Tropa: the flags that Jogador, TurnManager and the abilities read, the dice, and the board
 * searches that BoardManager's RPCs start. A search walks from the troop's tile in steps to the four
 * neighbours, or the eight with diag, and remembers where each tile was reached from, so MoveToTile
 * walks the same path. Move advances that walk each frame while Tropa calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorcMove : MonoBehaviour
{
    public bool moving;
    public bool usandoHabilidade;
    public bool agiu;
    public bool tentoAgir;
    public bool dead;
    public bool selecionada;
    public bool engajado;
    public bool closeEnough;
    public bool atacando;
    public bool diag;

    public string playerNum;
    public string enemyNum;

    public float velocidade = 5f;

    private Dictionary<Tile, Tile> caminho = new Dictionary<Tile, Tile>();
    private Stack<Tile> passos = new Stack<Tile>();

    /// <summary>
    /// The own player's troops on the neighbouring tiles, read from the Engajamento child.
    /// </summary>
    public List<Tropa> tropasAliadas
    {
        get
        {
            List<Tropa> aliadas = new List<Tropa>();
            Engajamento engajamento = GetComponentInChildren<Engajamento>();
            for (int j = 0; j < engajamento.i; j++)
            {
                Tropa tropa = engajamento.engajados[j].GetComponentInParent<Tropa>();
                if (tropa.tag == tag)
                {
                    aliadas.Add(tropa);
                }
            }
            return aliadas;
        }
    }

    /// <summary>
    /// playerNum and enemyNum come from the tag: "P1" gives "1" and "2".
    /// </summary>
    public void Init()
    {
        if (tag == "P1")
        {
            playerNum = "1";
            enemyNum = "2";
        }
        else
        {
            playerNum = "2";
            enemyNum = "1";
        }
    }

    /// <summary>
    /// A ten-sided die: 1 to 10.
    /// </summary>
    public static int Roll()
    {
        return Random.Range(1, 11);
    }

    private Tile TileAtual()
    {
        if (Physics.Raycast(transform.position, -Vector3.up, out RaycastHit hit, 1f))
        {
            return hit.transform.GetComponent<Tile>();
        }
        return null;
    }

    public void GetCurrentTile(Color cor)
    {
        TileAtual().color = cor;
    }

    /// <summary>
    /// Occupied tiles stop the walk; the tiles within alcance steps become selectable, and the
    /// troops of the Engajamento child are made attackable.
    /// </summary>
    public void FindSelectableTiles(int alcance)
    {
        foreach (Tile tile in Busca(alcance, true))
        {
            tile.selectable = true;
            tile.color = Color.cyan;
        }
        GetComponentInChildren<Engajamento>().GetInRangeTropas();
    }

    /// <summary>
    /// Every tile within n steps, occupied or not, is in range.
    /// </summary>
    public void FindInRangeTiles(int n)
    {
        foreach (Tile tile in Busca(n, false))
        {
            tile.inRange = true;
            tile.color = Color.magenta;
        }
    }

    /// <summary>
    /// Flying: the walk passes over troops, and the empty tiles within alcance become selectable.
    /// </summary>
    public void FindSelectableNull(int alcance, bool despejando, int carregadas)
    {
        foreach (Tile tile in Busca(alcance, false))
        {
            if (tile.tropa == null)
            {
                tile.selectable = true;
                tile.color = Color.cyan;
            }
        }
    }

    /// <summary>
    /// Marks this troop's tile attackable.
    /// </summary>
    public void InRange()
    {
        Tile tile = TileAtual();
        tile.attackable = true;
        tile.color = Color.magenta;
    }

    /// <summary>
    /// Clears the last search, then walks out from this troop's tile up to alcance steps. The start
    /// tile keeps distance 0 and is not returned.
    /// </summary>
    private List<Tile> Busca(int alcance, bool ocupadasBloqueiam)
    {
        BoardManager.LimparTiles();
        caminho.Clear();
        List<Tile> achados = new List<Tile>();
        Tile inicio = TileAtual();
        inicio.distance = 0;
        Queue<Tile> fila = new Queue<Tile>();
        fila.Enqueue(inicio);
        while (fila.Count > 0)
        {
            Tile tile = fila.Dequeue();
            if (tile.distance == alcance)
            {
                continue;
            }
            for (int dr = -1; dr <= 1; dr++)
            {
                for (int dc = -1; dc <= 1; dc++)
                {
                    Tile vizinho = BoardManager.GetTile(tile.row + dr, tile.column + dc);
                    if (vizinho == null || vizinho == inicio || caminho.ContainsKey(vizinho) || (dr != 0 && dc != 0 && !diag))
                    {
                        continue;
                    }
                    if (ocupadasBloqueiam && vizinho.tropa != null)
                    {
                        continue;
                    }
                    vizinho.distance = tile.distance + 1;
                    caminho[vizinho] = tile;
                    achados.Add(vizinho);
                    fila.Enqueue(vizinho);
                }
            }
        }
        return achados;
    }

    /// <summary>
    /// Walks along the path of the last search to tile, or straight to it if that search did not
    /// reach it.
    /// </summary>
    public void MoveToTile(Tile tile)
    {
        passos.Clear();
        passos.Push(tile);
        while (caminho.TryGetValue(passos.Peek(), out Tile anterior) && caminho.ContainsKey(anterior))
        {
            passos.Push(anterior);
        }
        moving = true;
    }

    /// <summary>
    /// One frame of the walk at velocidade tiles a second, landing exactly on each tile's centre.
    /// On arrival the turn ends, unless an ability is in use.
    /// </summary>
    public void Move()
    {
        if (passos.Count > 0)
        {
            Vector3 alvo = passos.Peek().transform.position;
            alvo.y = transform.position.y;
            transform.position = Vector3.MoveTowards(transform.position, alvo, velocidade * Time.deltaTime);
            if (transform.position.x == alvo.x && transform.position.z == alvo.z)
            {
                passos.Pop();
            }
        }
        else if (moving)
        {
            moving = false;
            if (!usandoHabilidade)
            {
                TropasManager.EndTurn(this, false);
            }
        }
    }

    /// <summary>
    /// Engajamento.Verificacao recomputes the child's engajado flag from its whole list.
    /// </summary>
    public bool VerificaEngajado()
    {
        Engajamento engajamento = GetComponentInChildren<Engajamento>();
        engajamento.Verificacao(null);
        return engajamento.engajado;
    }
}

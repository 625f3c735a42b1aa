/*
 * Knows every Tile by row and column and runs the board's RPCs. Each RPC names troops by the row and
 * column of their tiles, so every client finds the same pieces, and each runs on every client.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class BoardManager : MonoBehaviour
{
    public static PhotonView view;
    private static Dictionary<(int, int), Tile> tiles = new Dictionary<(int, int), Tile>();

    void Start()
    {
        view = GetComponent<PhotonView>();
        tiles.Clear();
        foreach (Tile tile in FindObjectsOfType<Tile>())
        {
            tiles[(tile.row, tile.column)] = tile;
        }
    }

    /// <summary>
    /// Null off the board.
    /// </summary>
    public static Tile GetTile(int row, int column)
    {
        tiles.TryGetValue((row, column), out Tile tile);
        return tile;
    }

    /// <summary>
    /// Clears what the last search marked: the flags, their highlight and every distance.
    /// </summary>
    public static void LimparTiles()
    {
        foreach (Tile tile in tiles.Values)
        {
            if (tile.selectable || tile.inRange || tile.attackable)
            {
                tile.color = Color.white;
            }
            tile.selectable = false;
            tile.inRange = false;
            tile.attackable = false;
            tile.distance = int.MaxValue;
        }
    }

    /// <summary>
    /// The rules of Tropa.Ataque: a 10 hits unless the defense also rolled 10, a 1 misses, a defense
    /// roll of 1 is hit, otherwise the attack total must beat the defense total.
    /// </summary>
    public static bool Atacou(int atk, int def, int rollAtk, int rollDef)
    {
        if (rollAtk == 10)
        {
            return rollDef != 10;
        }
        if (rollAtk == 1)
        {
            return false;
        }
        if (rollDef == 1)
        {
            return true;
        }
        return atk + rollAtk > def + rollDef;
    }

    /// <summary>
    /// The tiles the troop can walk to, and its engaged enemies made attackable.
    /// </summary>
    [PunRPC]
    public void FindPathForTropa(int r, int c)
    {
        Tropa tropa = GetTile(r, c).tropa;
        tropa.FindSelectableTiles(tropa.Move);
    }

    [PunRPC]
    public void FindInRangeForTropa(int r, int c, int n)
    {
        GetTile(r, c).tropa.FindInRangeTiles(n);
    }

    [PunRPC]
    public void CancelarSelecaoTropa(int r, int c)
    {
        Tropa tropa = GetTile(r, c).tropa;
        tropa.selecionada = false;
        tropa.usandoHabilidade = false;
        LimparTiles();
    }

    [PunRPC]
    public void TropaMoveToTile(int r, int c, int r2, int c2)
    {
        GetTile(r, c).tropa.MoveToTile(GetTile(r2, c2));
    }

    [PunRPC]
    public void TropaAttackEnemy(int r, int c, int r2, int c2, int atkRoll, int defRoll)
    {
        GetTile(r, c).tropa.Ataque(GetTile(r2, c2).tropa, atkRoll, defRoll);
    }

    /// <summary>
    /// The first press prepares the ability; usandoHabilidade is true only while it is in use.
    /// </summary>
    [PunRPC]
    public void TropaUsaHabilidade(int r, int c, bool usando)
    {
        Tropa tropa = GetTile(r, c).tropa;
        Habilidade habilidade = tropa.classe.enabledHabilidade;
        habilidade.Preparando();
        tropa.usandoHabilidade = usando && habilidade.UsandoHabilidade;
    }

    [PunRPC]
    public void TropaAtivaHabilidade(int r, int c, int r2, int c2)
    {
        GetTile(r, c).tropa.classe.enabledHabilidade.UsaHabilidade(GetTile(r2, c2));
    }

    /// <summary>
    /// An ability's hit or miss, decided by the client that rolled; the turn is not ended here.
    /// </summary>
    [PunRPC]
    public void TropaWaitAtacou(int r, int c, int r2, int c2, bool acertou)
    {
        Tropa tropa = GetTile(r, c).tropa;
        Tropa alvo = GetTile(r2, c2).tropa;
        if (acertou)
        {
            tropa.StartCoroutine(tropa.WaitToAttack(alvo, true));
        }
        else
        {
            tropa.StartCoroutine(tropa.WaitToDefend(alvo, true));
        }
    }
}

/// <summary>
/// Ends a troop's action. The RPC that made the troop act runs on every client, so each client
/// passes the turn itself through TurnManager.TurnPass.
/// </summary>
public static class TropasManager
{
    /// <summary>
    /// parado is true when the action kept the troop in place; an enabled Imobilismo then grows
    /// its bonus.
    /// </summary>
    public static void EndTurn(WorcMove tropa, bool parado)
    {
        tropa.agiu = true;
        tropa.usandoHabilidade = false;
        Imobilismo imobilismo = tropa.GetComponent<Imobilismo>();
        if (parado && imobilismo != null && imobilismo.enabled)
        {
            imobilismo.Imovel();
        }
        TurnManager.TurnPass();
    }
}

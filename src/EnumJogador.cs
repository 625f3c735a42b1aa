/// <summary>
/// The local client's side: the master client plays Jogador1, another client Jogador2.
/// </summary>
public enum EnumJogador
{
    Jogador1,
    Jogador2
}

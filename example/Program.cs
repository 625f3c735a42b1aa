/*
 * The start: does the engine's part. It loads the menu, then reads one command a line from standard
 * input (clique X Z, espera S, habilidade, passar, iniciar, voltar, fechar) and after each prints
 * what a player would see: the turn, the board, the troop panel and the floating texts.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // An optional number seeds the dice, so a session, its opening roll included, repeats.
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Cenas.Registra();
        SceneManager.LoadScene(0);
        Host.Frame();
        string linha;
        while (!Host.quit && (linha = Console.ReadLine()) != null)
        {
            string[] partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length == 0) continue;
            Console.WriteLine("> " + linha);
            switch (partes[0])
            {
                case "clique":
                    Host.Click(Numero(partes[1]), Numero(partes[2]));
                    Host.Frame();
                    break;
                case "espera":
                    Espera(Numero(partes[1]));
                    break;
                case "habilidade":
                    Host.Button(() => TurnManager.players.First(p => p.turn).OnButtonHabilidade());
                    break;
                case "passar":
                    Host.Button(() => NetworkController.NC.jogadorN.CallRPCTurnPass());
                    break;
                case "iniciar":
                    Host.Button(() => UnityEngine.Object.FindObjectOfType<Menu>().IniciarJogo());
                    break;
                case "voltar":
                    Host.Button(() => UnityEngine.Object.FindObjectOfType<Menu>().VoltarMenu());
                    break;
                case "fechar":
                    Host.Button(() => UnityEngine.Object.FindObjectOfType<Menu>().FecharJogo());
                    break;
                default:
                    Console.WriteLine("Comandos: clique X Z, espera S, habilidade, passar, iniciar, voltar, fechar");
                    continue;
            }
            if (!Host.quit) Mostra();
        }
    }

    public static void Espera(float segundos)
    {
        for (int i = 0; i < Math.Round(segundos / Time.deltaTime); i++) Host.Frame();
    }

    private static float Numero(string texto)
    {
        return float.Parse(texto, CultureInfo.InvariantCulture);
    }

    private static void Mostra()
    {
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        if (ui == null)
        {
            Console.WriteLine("Menu: iniciar, fechar");
            return;
        }
        string vez = TurnManager.players.Any(p => p == null) ? "-" : TurnManager.players[0].turn ? "1" : "2";
        string fase = TurnManager.SetandoTropas ? "posicionamento" : TurnManager.isMoveTurn ? "movimento" : "ataque";
        Console.WriteLine("Vez do jogador " + vez + ", fase de " + fase + ", rodada " + TurnManager.rodada);
        // Each troop is shown where it stands, carried ones not at all.
        Tropa[] tropas = UnityEngine.Object.FindObjectsOfType<Tropa>();
        for (int r = 7; r >= 0; r--)
        {
            string linha = r + " ";
            for (int c = 0; c < 8; c++)
            {
                Tropa tropa = tropas.FirstOrDefault(t => Math.Round(t.transform.position.z) == r && Math.Round(t.transform.position.x) == c);
                string nome = tropa == null ? "" : tropa.name.Substring(0, 3) + tropa.playerNum + ":" + tropa.HP + " ";
                linha += (nome + Cor(BoardManager.GetTile(r, c).color)).PadRight(12);
            }
            Console.WriteLine(linha);
        }
        Console.WriteLine("  " + string.Concat(Enumerable.Range(0, 8).Select(c => c.ToString().PadRight(12))));
        if (ui.painel.activeSelf)
        {
            Console.WriteLine("Painel: " + ui.nome.text + " | " + ui.vida.text + " | " + ui.ataque.text + " | " + ui.defesa.text
                + " | " + ui.movimento.text + " | " + ui.habilidade.text + " [" + (ui.icone.sprite == null ? "sem ícone" : ui.icone.sprite.name) + "]");
        }
        foreach (TextMeshPro texto in UnityEngine.Object.FindObjectsOfType<TextMeshPro>())
        {
            Vector3 p = texto.transform.position;
            Console.WriteLine("Texto (" + Cor(texto.color) + ") em " + p.x + "," + p.z + ": " + texto.text);
        }
    }

    // The highlight as the player sees it: az blue, vm red, cz gray, vd green, am yellow, alc
    // reachable, alvo in range or attackable, . none.
    private static string Cor(Color cor)
    {
        string[] nomes = { ".", "az", "vm", "cz", "vd", "am", "alc", "alvo" };
        Color[] cores = { Color.white, Color.blue, Color.red, Color.gray, Color.green, Color.yellow, Color.cyan, Color.magenta };
        int i = Array.IndexOf(cores, cor);
        return i < 0 ? "?" : nomes[i];
    }
}

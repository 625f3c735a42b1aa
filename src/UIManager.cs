/*
 * Shows the panel of the troop a player clicks: its name, HP, Atk, Def, Move, and the name and icon
 * of its active ability. Jogador calls ViewTropa on a click and EndViewTropa when the selection is
 * dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject painel;
    public Text nome;
    public Text vida;
    public Text ataque;
    public Text defesa;
    public Text movimento;
    public Text habilidade;
    public Image icone;

    public void ViewTropa(Tropa tropa)
    {
        painel.SetActive(true);
        nome.text = tropa.name;
        vida.text = "HP: " + tropa.HP;
        ataque.text = "Atk: " + tropa.Atk;
        defesa.text = "Def: " + tropa.Def;
        movimento.text = "Move: " + tropa.Move;
        habilidade.text = tropa.classe.enabledHabilidade.habNome;
        icone.sprite = tropa.classe.habAct;
    }

    public void EndViewTropa()
    {
        painel.SetActive(false);
    }
}

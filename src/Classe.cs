using UnityEngine;

/// <summary>
/// Base of the troop classes: the abilities that a class switches between by HP, their icons, and
/// the damage that Tropa deals. Subclasses poll HP in Update and call PerdeuVida when it changes.
/// </summary>
public class Classe : MonoBehaviour
{
    public Tropa tropa;
    public Habilidade[] habilidades;
    public Sprite[] habtIcons;
    public Sprite habAct;
    public Habilidade enabledHabilidade;

    public int VidaMax;
    public int VidaAnt;

    /// <summary>
    /// Set by Tropa.AtaqueSucesso while a hit lands; Knockback pushes alvo.
    /// </summary>
    public Tropa alvo;
    public bool atacando;
    public int dano;
    public int bonusDano;

    /// <summary>
    /// Every ability re-reads x, y and z from its vars for the new HP.
    /// </summary>
    public void PerdeuVida()
    {
        foreach (Habilidade habilidade in habilidades)
        {
            habilidade.VerifyStats();
        }
    }
}

using UnityEngine;

/// <summary>
/// Holds the ability tooltip of the match's UI; Habilidade hides it through the static Hide.
/// </summary>
public class TooltipSystem : MonoBehaviour
{
    private static TooltipSystem current;
    public GameObject tooltip;

    void Awake()
    {
        current = this;
    }

    public static void Hide()
    {
        current.tooltip.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// One square of the board, standing at x = column and z = row. Tropa keeps tropa pointing at the
/// troop on it; WorcMove's searches set the flags and the distance in steps from the searching troop,
/// and color is the highlight the player sees.
/// </summary>
public class Tile : MonoBehaviour
{
    public int row;
    public int column;
    public Tropa tropa;

    public bool selectable;
    public bool inRange;
    public bool attackable;
    public int distance = int.MaxValue;

    public Color color = Color.white;
}

using UnityEngine;

/// <summary>
/// One block on the board: its column and row, its colour and whether it carries a coin.
/// </summary>
public class Block : MonoBehaviour {
    public int x;
    public int y;
    public int color;
    public bool coin;
    public UISprite sprite;
}

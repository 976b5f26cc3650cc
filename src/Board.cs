using UnityEngine;
using System.Text;

/// <summary>
/// The grid of blocks, by [column, row] with row 0 at the bottom, in cells of 75 units. Its layout
/// is saved to PlayerPrefs after each change.
/// </summary>
public class Board : MonoBehaviour {
    public static Board instance;

    public const float cellSize = 75;

    public int columns = 8;
    public int rows = 8;
    public int colors;
    public int coins;
    public Block[,] blocks;
    public bool locked;

    public GameObject settlePrefab;

    void Awake () {
        instance = this;
        blocks = new Block[columns, rows];
    }

    public void ClearBoard () {
        foreach (Block block in blocks) {
            if (block != null) {
                RemoveBlock(block, false);
            }
        }
    }

    /// <summary>
    /// Fills every cell with a random colour and puts a coin on coins different blocks.
    /// </summary>
    public void NewBoard () {
        for (int i = 0; i < columns; i++) {
            for (int j = 0; j < rows; j++) {
                AddBlock(i, j, Random.Range(0, colors), false);
            }
        }
        for (int placed = 0; placed < Mathf.Min(coins, columns * rows); ) {
            Block block = blocks[Random.Range(0, columns), Random.Range(0, rows)];
            if (!block.coin) {
                block.coin = true;
                placed++;
            }
        }
        locked = false;
        Save();
    }

    private Block AddBlock (int x, int y, int color, bool coin) {
        GameObject go = new GameObject("Block");
        go.transform.parent = transform;
        Block block = go.AddComponent<Block>();
        block.sprite = go.AddComponent<UISprite>();
        block.sprite.spriteName = "block-" + color;
        block.color = color;
        block.coin = coin;
        Place(block, x, y);
        return block;
    }

    private void Place (Block block, int x, int y) {
        block.x = x;
        block.y = y;
        blocks[x, y] = block;
        block.transform.localPosition = new Vector3((x + 0.5f) * cellSize, (y + 0.5f) * cellSize, 0);
    }

    /// <summary>
    /// Null off the grid and on an empty cell.
    /// </summary>
    public Block GetBlock (int x, int y) {
        if (x < 0 || y < 0 || x >= columns || y >= rows) {
            return null;
        }
        return blocks[x, y];
    }

    public Vector3 TranslatePosition (Vector3 position) {
        return transform.InverseTransformPoint(position);
    }

    public int GetGridX (float x) {
        return Mathf.FloorToInt(x / cellSize);
    }

    public int GetGridY (float y) {
        return Mathf.FloorToInt(y / cellSize);
    }

    /// <summary>
    /// True while two blocks side by side or stacked share a colour.
    /// </summary>
    public bool CheckMoves () {
        for (int i = 0; i < columns; i++) {
            for (int j = 0; j < rows; j++) {
                Block block = blocks[i, j];
                if (block == null) {
                    continue;
                }
                Block right = GetBlock(i + 1, j);
                Block up = GetBlock(i, j + 1);
                if ((right != null && right.color == block.color) || (up != null && up.color == block.color)) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The pop effect has no art here, so effect changes nothing.
    /// </summary>
    public void RemoveBlock (Block block, bool effect) {
        blocks[block.x, block.y] = null;
        Destroy(block.gameObject);
    }

    /// <summary>
    /// Blocks drop into the gaps below them and columns close leftwards over empty columns. When no
    /// move is left the board locks, a won level plays its effect, and the settlement starts.
    /// </summary>
    public void Fall () {
        int column = 0;
        for (int i = 0; i < columns; i++) {
            int row = 0;
            for (int j = 0; j < rows; j++) {
                Block block = blocks[i, j];
                if (block != null) {
                    blocks[i, j] = null;
                    Place(block, column, row++);
                }
            }
            if (row > 0) {
                column++;
            }
        }
        Save();

        if (!CheckMoves()) {
            locked = true;
            if (Game.instance.CheckWin()) {
                Game.instance.GameWin();
            }
            Instantiate(settlePrefab);
        }
    }

    /// <summary>
    /// One character a cell, column by column: '.' for empty, the colour's digit, or a letter from
    /// 'a' for a block with a coin.
    /// </summary>
    public void Save () {
        StringBuilder text = new StringBuilder();
        foreach (Block block in blocks) {
            text.Append(block == null ? '.' : (char)((block.coin ? 'a' : '0') + block.color));
        }
        PlayerPrefs.SetString("board", text.ToString());
    }

    public void Restore () {
        ClearBoard();
        string text = PlayerPrefs.GetString("board");
        for (int k = 0; k < text.Length && k < columns * rows; k++) {
            char c = text[k];
            if (c != '.') {
                AddBlock(k / rows, k % rows, c >= 'a' ? c - 'a' : c - '0', c >= 'a');
            }
        }
        locked = false;
    }
}

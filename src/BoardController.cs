using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Takes the touches on the board: in NormalMode a group of two or more same-coloured neighbours
/// pops; in an item mode the cursor shows what the item would remove until it is confirmed.
/// </summary>
public class BoardController : MonoBehaviour {
    public static BoardController instance;

    public BoardMode mode = BoardMode.NormalMode;
    public Board board;
    public Cursor cursor;

    private int cursorX;
    private int cursorY;

    void Awake () {
        instance = this;
    }

    void OnClick () {
        if (board.locked) {
            return;
        }

        Vector3 pos = board.TranslatePosition(UICamera.lastHit.point);
        Block block = board.GetBlock(board.GetGridX(pos.x), board.GetGridY(pos.y));
        if (block == null) {
            return;
        }

        if (mode == BoardMode.NormalMode) {
            Pop(block);
        } else {
            ShowCursor(block);
        }
    }

    /// <summary>
    /// Each coin in the group adds 100 to the count that Game.AddScore splits into coins and score.
    /// </summary>
    private void Pop (Block block) {
        List<Block> group = new List<Block>();
        group.Add(block);
        for (int i = 0; i < group.Count; i++) {
            Block b = group[i];
            foreach (Block n in new Block[] { board.GetBlock(b.x - 1, b.y), board.GetBlock(b.x + 1, b.y), board.GetBlock(b.x, b.y - 1), board.GetBlock(b.x, b.y + 1) }) {
                if (n != null && n.color == block.color && !group.Contains(n)) {
                    group.Add(n);
                }
            }
        }
        if (group.Count < 2) {
            return;
        }

        int coins = 0;
        foreach (Block b in group) {
            if (b.coin) {
                coins++;
            }
            board.RemoveBlock(b, true);
        }
        Game.instance.AddScore(coins * 100 + group.Count);
        Game.instance.Smile();
        board.Fall();
    }

    /// <summary>
    /// The cursor covers the block, the row or column through it, or the 3x3 around it.
    /// </summary>
    private void ShowCursor (Block block) {
        cursorX = block.x;
        cursorY = block.y;
        float x = (cursorX + 0.5f) * Board.cellSize;
        float y = (cursorY + 0.5f) * Board.cellSize;
        if (mode == BoardMode.DestroyRowMode) {
            x = board.columns * Board.cellSize / 2;
        } else if (mode == BoardMode.DestroyColumnMode) {
            y = board.rows * Board.cellSize / 2;
        }
        cursor.gameObject.SetActive(true);
        cursor.Type = (int)mode - 1;
        cursor.transform.position = board.transform.TransformPoint(new Vector3(x, y, -1));
    }

    /// <summary>
    /// Removes what the cursor covers and charges the item.
    /// </summary>
    public void PressConfirm () {
        for (int i = 0; i < board.columns; i++) {
            for (int j = 0; j < board.rows; j++) {
                Block block = board.blocks[i, j];
                bool covered = mode == BoardMode.DestroyRowMode ? j == cursorY
                    : mode == BoardMode.DestroyColumnMode ? i == cursorX
                    : mode == BoardMode.DestroyAreaMode ? Mathf.Abs(i - cursorX) <= 1 && Mathf.Abs(j - cursorY) <= 1
                    : i == cursorX && j == cursorY;
                if (block != null && covered) {
                    board.RemoveBlock(block, true);
                }
            }
        }
        board.Fall();
        ItemManager.instance.ApplyMode(mode);
        mode = BoardMode.NormalMode;
        ClearCursors();
    }

    public void ClearCursors () {
        cursor.gameObject.SetActive(false);
    }
}

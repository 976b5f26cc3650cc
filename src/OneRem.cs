/*
 * While active, a press on the board removes the block under the touch point.
 */
using UnityEngine;

public class OneRem : MonoBehaviour
{
    public Board board;
    
	void Start () {
		board = Board.instance;
	}
	
	/// <summary>
	/// Reacts only to press-down on an unlocked board. The last UI hit point is converted to board
	/// space and then to grid cells.
	/// </summary>
	void OnPress(bool isDown) {
	    if (board.locked) {
            return;
        }
        
        if (!isDown) {
            return;
        }
        
        Vector3 pos = board.TranslatePosition(UICamera.lastHit.point);
        int x = board.GetGridX(pos.x);
        int y = board.GetGridY(pos.y);
            
        Block block = board.GetBlock(x, y);
        if (block != null) {
            Rem(block);
        }
	}
	
	/// <summary>
	/// Removes the block, lets the board fall and charges one star through ItemManager.
	/// </summary>
	public void Rem(Block block) {
        board.RemoveBlock(block, true);
        board.Fall();
        ItemManager.instance.ApplyMode(BoardMode.DestroyOneMode);
	}
}

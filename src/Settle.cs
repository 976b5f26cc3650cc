/*
 * Settles the end of a round. The score starts at 2000 × game.factor. Each block left on the board
 * is removed, and each removal lowers the score. The result is added as a bonus, the panel flies
 * to the object named "ScoreLabelWTF" and shrinks away, and then the game's SettleGame coroutine
 * starts and this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Settle : MonoBehaviour {
    
    public NumberLabel titleLabel;
    public UILabel minusLabel;
    
    public UISprite sprite;
    
    public Board board;
    public Game game;
    public GameObject child;
    
    public AudioClip popClip;
    public AudioClip bonusSound;
    
    private bool mStarted;
    
    /// <summary>
    /// Same deferred start as Reward: the first OnEnable is skipped, and Start runs it once the
    /// scene is set up.
    /// </summary>
    void Start() {
    	mStarted = true;
    	OnEnable();
    }
    
	void OnEnable() {
		if (!mStarted)
			return;
		
		board = Board.instance;
		game = Game.instance;
		
		StartCoroutine("SettleAction");
	}
	
	IEnumerator SettleAction() {
		int score = 2000 * game.factor;
        titleLabel.Number = score;
		minusLabel.alpha = 0;
		
		UITweener[] tweeners = GetComponentsInChildren<UITweener>();
		
		// Restarts every child tween so the panel's intro plays again each time.
		foreach (UITweener tweener in tweeners) {
		    UITweener.Begin<UITweener>(tweener.gameObject, tweener.duration);
		}
		
		yield return new WaitForSeconds(2);
		
		int count = 0;
		
		// Goes column by column, and within each column from the highest row index down.
		for (int i = 0; i < board.columns; i++) {
            for (int j = board.rows - 1; j >= 0; j--) {
                Block block = board.blocks[i, j];
                if (block != null) {
                    count++;
                    
                    board.RemoveBlock(block, true);
                    
		            // Tests the score from before this removal, so the block that brings it to
		            // zero still pops.
		            if (score != 0) {
		            	AM.sfx.PlayOneShot(popClip);
		            }
		            
		            // The deduction is count·(count − 1)·20, capped so the score doesn't go below
		            // zero. With factor 1, 5 blocks leave 2000 − 400 = 1600, and 11 blocks leave
		            // max(2000 − 2200, 0) = 0.
		            score = Mathf.Max(2000 - count * (count - 1) * 20, 0) * game.factor;
		            
		            // The first block deducts nothing, so the minus label first shows on the
		            // second block.
		            if (count != 1) {
		            	minusLabel.text = (-count * (count - 1) * 20 * game.factor).ToString();
		            	minusLabel.alpha = 1;
		            }
		            
            		titleLabel.Number = score;
            		
		            // Once the score is zero, the remaining blocks are cleared with no delay.
		            if (score != 0)
            			yield return new WaitForSeconds(0.1f);
                }
            }
        }
        
		minusLabel.alpha = 0;
		
        if (count != 0) {
            yield return new WaitForSeconds(1.5f);
        }
        
        game.AddBonus(score);
        
		AM.sfx.PlayOneShot(bonusSound);
        
        //move to score label position
        Vector3 destPos = GameObject.Find("ScoreLabelWTF").transform.position;
        // Keeps the panel's own z so only x and y move toward the score label.
        destPos.z = child.transform.position.z;
        TweenPosition.Begin(child, 1, destPos);
        
        //then scale down to 0
        TweenScale tween = TweenScale.Begin(child, 1, new Vector3(0, 0, 1));
        tween.method = UITweener.Method.Linear;
        
        yield return new WaitForSeconds(2);
        
        game.StartCoroutine("SettleGame");
        
        Destroy(gameObject);
	}
}

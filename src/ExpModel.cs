/*
 * Tracks the player's experience and level and keeps both in PlayerPrefs. Awake loads the values
 * and runs Calc. Each write to Exp runs Calc, which turns experience into level-ups and sets
 * targetExp for the current level, then saves. GetProgress and the award lookups read the level
 * and the remainder left by Calc.
 */
using UnityEngine;

[System.Serializable]
public class LevelAward {
	public int startLevel;
	public string name;
}

public class ExpModel : MonoBehaviour
{
    public LevelAward[] awards;
    
    public static ExpModel instance;
    
    private float exp;
    private int level;
    
    public float Exp {
    	get {
    		return exp;
    	}
    	set {
    		exp = value;
    		Calc();
    		Save();
    	}
    }
    
    public int Level {
    	get {
    		return level;
    	}
    	set {
    		level = value;
    	}
    }
    
    public float targetExp;
	
	void Awake() {
		instance = this;
		
    	// Missing keys read as 0, so a first run starts at level 1 with no experience.
    	exp = PlayerPrefs.GetFloat("b_exp");
    	if (exp < 0) {
    		exp = 0;
    	}
    	level = PlayerPrefs.GetInt("b_level");
    	if (level == 0) {
    		level = 1;
    	}
    	
    	Calc();
	}
	
	/// <summary>
	/// Computes the experience the current level needs in integer arithmetic, then stores it as a
	/// float. Level 1 gives 1·2·100 + 800 = 1000. Level 10 gives 0 + 800 + ((1−1)/2 + 2)·1000 =
	/// 2800. The loop keeps the remainder: 1100 experience at level 1 becomes level 2 with 100
	/// left, which is under level 2's target of 1200.
	/// </summary>
	private void Calc() {
	    int level = Level;
		targetExp = level % 10 * (((level - 1) / 10 + 1) * ((level - 1) / 10) / 2 + 2) * 100 + 800 + ((level / 10 * (level / 10 + 1) * (2 * (level / 10) + 1) / 6 - (level / 10 + 1) * (level / 10) / 2) / 2 + 2 * (level / 10)) * 1000;
	    while (exp >= targetExp) {
	        exp -= targetExp;
	        // Goes through the Level property, which only assigns; saving happens in the Exp
	        // setter after Calc returns.
	        Level++;
	        level = Level;
	        targetExp = level % 10 * (((level - 1) / 10 + 1) * ((level - 1) / 10) / 2 + 2) * 100 + 800 + ((level / 10 * (level / 10 + 1) * (2 * (level / 10) + 1) / 6 - (level / 10 + 1) * (level / 10) / 2) / 2 + 2 * (level / 10)) * 1000;
	    }
	}
	
	public void Save() {
    	PlayerPrefs.SetFloat("b_exp", exp);
    	PlayerPrefs.SetInt("b_level", level);
    	
    	PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Fraction of the way to the next level; 250 of 1000 gives 0.25.
	/// </summary>
	public float GetProgress() {
		return exp / targetExp;
	}
	
	/// <summary>
	/// Expects awards sorted by ascending startLevel and returns the name of the last entry whose
	/// startLevel is at or below the level.
	/// </summary>
	public string GetAward() {
		int level = Level;
		
		LevelAward award = null;
		
		foreach (LevelAward a in awards) {
			if (level < a.startLevel) 
				break;
			
			award = a;
		}
		
		return award.name;
	}
	
	/// <summary>
	/// Counts the awards passed before the first one with a higher startLevel, caps the count at
	/// Length − 1, then adds 1. With startLevels 1, 5, 10, level 7 counts 2 and returns 3. Level 12
	/// counts 3, is capped to 2, and also returns 3.
	/// </summary>
	public int GetAwardIndex() {
		int level = Level;
		
		int index = 0;
		
		foreach (LevelAward a in awards) {
			if (level < a.startLevel) 
				break;
			index++;
		}
		
		if (index >= awards.Length)
			index = awards.Length - 1;
		
		return index + 1;
	}
}

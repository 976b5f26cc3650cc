/*
 * When the level-up panel shows, it fills its labels from the current level, logs a NEW_LEVEL
 * event with that level, and hides the HUD. The HUD comes back when the panel is disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUp : MonoBehaviour
{	
    public UILabel levelLabel;
    public UILabel scoreLabel;
    public UILabel coinLabel;
    
    private HUD _hud;
    
    public HUD hud {
    	get {
    		if (_hud == null) {
    			_hud = Object.FindObjectOfType(typeof(HUD)) as HUD;
    		}
    		
    		return _hud;
    	}
    }
    
	void OnEnable() {
		levelLabel.text = ExpModel.instance.Level.ToString();
		// The labels show a bonus equal to the level in percent and 50 coins per level; level 3
		// shows +3% and 150.
		scoreLabel.text = "+" + ExpModel.instance.Level + "%";
		coinLabel.text = (ExpModel.instance.Level * 50).ToString();
		
		Dictionary<string, string> info = new Dictionary<string, string>();
		info.Add("level", ExpModel.instance.Level.ToString());
		FlurryManager.instance.LogEvent("NEW_LEVEL", info);
		
		hud.gameObject.SetActive(false);
	}
	
	void OnDisable() {
		hud.gameObject.SetActive(true);
	}
}

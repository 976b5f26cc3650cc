using UnityEngine;
using System.Collections;

/// <summary>
/// The daily reward panel marks the streak's progress, then after half a second it announces the
/// reward, applies it and refreshes the HUD.
/// </summary>
public class Reward : MonoBehaviour
{
    public AudioClip clip;
    public UICheckbox[] checkboxes;
    public GameObject[] checkSprites;
    
    private HUD _hud;
    
    public HUD hud {
        get {
            if (_hud == null) {
                _hud = Object.FindObjectOfType(typeof(HUD)) as HUD;
            }
            
            return _hud;
        }
    }
    
    private bool mStart;
    
    /// <summary>
    /// Unity calls OnEnable before Start on the first activation. The mStart guard skips that first
    /// call, and Start runs it instead, so later enables work normally.
    /// </summary>
    void Start() {
        mStart = true;
        
        OnEnable();
    }
    
    void OnEnable() {
        if (!mStart)
            return;
            
        int level = ItemsModel.instance.GetRewardLevel();
        // Capped to the last checkbox. Sprites 0 to level are shown, so level 2 shows the first
        // three.
        level = Mathf.Min(checkboxes.Length - 1, level);
        
        Debug.Log(level);
        
        for (int i = 0; i < checkSprites.Length; i++) {
            if (level >= i) {
                checkSprites[i].SetActive(true);
            } else {
                checkSprites[i].SetActive(false);
            }
        }
        
        checkboxes[level].isChecked = true;
        
        StartCoroutine(DoReward());
    }
    
    IEnumerator DoReward() {
        yield return new WaitForSeconds(0.5f);
        
        // Read before ApplyReward, which raises the streak level and so changes the reward. A
        // reward of 0 or less is shown as stars, negated.
        int reward = ItemsModel.instance.GetReward();
        if (reward > 0) {
            PJUtils.ShowMessage("COOL", string.Format("You Get {0} Coins.", reward));
        } else {
            PJUtils.ShowMessage("GREAT", string.Format("You Get {0} Magic Stars.", -reward));
        }
        
        ItemsModel.instance.ApplyReward();
        hud.Refresh();
        
        AM.sfx.PlayOneShot(clip);
    }
}

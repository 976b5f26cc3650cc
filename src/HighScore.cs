/*
 * On each enable, fills the high score slots from UserData with score, place and level. Slots past
 * the stored scores are blanked. It also shows the lifetime bubble count.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScore : MonoBehaviour {

    public Transform[] scoreSlots;
    public UILabel coinLabel;
    public UILabel bubbleLabel;

    void OnEnable () {
        List<int> scores = UserData.instance.LoadScore();
        List<int> levels = UserData.instance.LoadLevels();
        // Each slot needs children named Score, No and Level.
        for (int i = 0; i < scoreSlots.Length; ++i) {
            if (i >= scores.Count) {
                scoreSlots[i].Find("Score").GetComponent<UILabel>().text = string.Empty;
                scoreSlots[i].Find("No").GetComponent<UILabel>().text = string.Empty;
                scoreSlots[i].Find("Level").GetComponent<UILabel>().text = string.Empty;
            } else {
                scoreSlots[i].Find("Score").GetComponent<UILabel>().text = scores[i].ToString();
                scoreSlots[i].Find("No").GetComponent<UILabel>().text = (i + 1) + ".";
                // Levels may be fewer than scores, so a slot without a level gets an empty level
                // label.
                if (levels.Count > i) {
                    scoreSlots[i].Find("Level").GetComponent<UILabel>().text = "Level " + levels[i];
                } else {
                    scoreSlots[i].Find("Level").GetComponent<UILabel>().text = string.Empty;
                }
               
            }
        }
        // Written by Game.AddScore, and 0 before any bubble is removed.
        bubbleLabel.text = PlayerPrefs.GetInt("total_bubbles").ToString();
    }
}

/*
 * Shows the player's experience level, progress, coins and stars from ExpModel and ItemsModel. It
 * refreshes after each completed purchase and offers popup and score-bonus message helpers.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
    public NumberLabel levelLabel;
    public NumberLabel expLabel;
    public NumberLabel coinLabel;

    public NumberLabel starsLabel;

    public UISlider expSlider;

    public GameObject popup;
    public GameObject levelInfo;

    public GameObject coinsButton;
    public GameObject starsButton;
    public GameObject starsDock;

    void Start () {
        // The handler is added on Start, so labels update after any purchase without another
        // caller.
        StoreManager.instance.purchaseDoneHandler += delegate {
            Refresh();
        };
    }

    public void Refresh () {
        levelLabel.Number = ExpModel.instance.Level;
        // The number label and the slider both show the same progress value.
        expLabel.Number = ExpModel.instance.GetProgress();
        expSlider.sliderValue = ExpModel.instance.GetProgress();
        coinLabel.Number = ItemsModel.instance.GetCoins();
        starsLabel.Number = ItemsModel.instance.GetStars();
    }

    public void ShowPopup () {
        popup.SetActive(true);
        popup.animation.Play("ShowPopup");
    }

    public void HidePopup () {
        popup.SetActive(false);
    }

    public void ShowEXP () {
        PJUtils.ShowMessage(string.Format("Score Bonus +{0}%", ExpModel.instance.Level), string.Empty);
    }
}

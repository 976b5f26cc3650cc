/*
 * Runs the end-of-game results panel from values that Game.DoSettleGame stored. Enabling it resets
 * the flying coin and star icons and counts the score up to the total over 3 seconds. Two
 * coroutines follow: one shows the high score badge, the other flies the icons, counts up the coin
 * total and fills the experience bar. A purchase handler added in Start keeps the coin total and
 * the double-coins button up to date. BackAction returns to the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOver : MonoBehaviour {
    // score label with effect
    public NumberLabel finalScoreLabel;
    // score label with effect
    public NumberLabel scoreLabel;
    // Coins Aadded label in panel
    public UILabel coinsLabel;
    public UILabel starsLabel;
    public UILabel bonusLabel;
    public UISlider expSlider;
    public UILabel percentLabel;
    public UILabel levelLabel;
    public GameObject levelUp;
    public GameObject linkPrefab;

    public Transform levelInfo;
    public AudioClip countClip;
    public AudioClip starClip;
    public GameObject menu;

    public NumberLabel totalCoinsLabel;
    public GameObject doubleCoinsButton;

    public Game game;

    public HUD hud {
        get {
            if (_hud == null) {
                _hud = FindObjectOfType(typeof(HUD)) as HUD;
            }
            return _hud;
        }
    }

    public UserData userData;
    private HUD _hud;
    private bool mStarted = false;

    public GameObject highscore;
    public GameObject highScoreLabel;
    public AudioClip highscoreClip;

    public GameObject[] coins;
    public GameObject[] stars;
    public Transform coinTarget;
    public Transform starTarget;
    public Transform coinSource;
    public Transform starSource;

    /// <summary>
    /// The handler is added once here rather than in OnEnable, so re-enabling the panel does not
    /// stack handlers.
    /// </summary>
    void  Start () {
        mStarted = true;
        // events
        StoreManager.instance.purchaseDoneHandler += delegate {
            totalCoinsLabel.Number = ItemsModel.instance.GetCoins();
            if (AdsManager.instance.IsAdFree()) {
                doubleCoinsButton.SetActive(false);
            } else
                doubleCoinsButton.SetActive(true);
        };
        OnEnable();
    }

        /// <summary>
        /// Skips the first activation before Start. After that, each enable moves every coin and
        /// star icon back to its source with its tweener off, so the flight can replay.
        /// </summary>
        void OnEnable () {

        if (!mStarted)
            return;
        
        highscore.SetActive(false);
        hud.levelInfo.SetActive(true);

        foreach (GameObject obj in coins) {
            UITweener t = obj.GetComponent<UITweener>();
            if (t != null)
                t.enabled = false;
            obj.transform.localPosition = coinSource.localPosition;
        }
        foreach (GameObject obj in stars) {
            UITweener t = obj.GetComponent<UITweener>();
            if (t != null)
                t.enabled = false;
            obj.transform.localPosition = starSource.localPosition;
        }

        // This panel's audio follows the music's mute setting.
        audio.mute = AM.bgm.audio.mute;

        AM.sfx.PlayOneShot(countClip);

        highScoreLabel.SetActive(false);
        totalCoinsLabel.Number = game.startCoins;
        finalScoreLabel.Number = game.score;
        scoreLabel.Number = game.score;
        // The percent shown is the old experience level, the same rate DoSettleGame used. A bonus
        // of 1000 at level 5 reads "1,000(5%)".
        bonusLabel.text = string.Format("{0:N0}({1}%)", game.bonusScore, game.oldLevel);
        TweenNumber.Begin(finalScoreLabel.gameObject, 3, game.totalScore);

        if (AdsManager.instance.IsAdFree()) {
            // For ad-free players bonusCoins was already doubled, so half is shown with the
            // multiplier. A stored 400 reads "+200 x 200%".
            coinsLabel.text = string.Format("+{0:N0} x 200%", game.bonusCoins / 2);
            doubleCoinsButton.SetActive(false);
        } else {
            coinsLabel.text = string.Format("+{0:N0}", game.bonusCoins);
            doubleCoinsButton.SetActive(true);
        }
        starsLabel.text = string.Format("+{0:N0}", game.bonusExp);
        expSlider.sliderValue = game.oldPercentage;
        levelLabel.text = game.oldLevel.ToString();
        percentLabel.text = string.Format("{0:P0}", game.oldPercentage);
        StartCoroutine(ShowHighScore());
        StartCoroutine("ExpBonus");
    }

    /// <summary>
    /// Waits for the 3 second score count-up, then shows the badge only if this game's total equals
    /// the stored top score.
    /// </summary>
    IEnumerator ShowHighScore () {
        yield return new WaitForSeconds(3);
        if (UserData.instance.GetTopScore() == game.totalScore) {
            AM.sfx.PlayOneShot(highscoreClip);
            highscore.SetActive(true);
        } else
            highscore.SetActive(false);
        highScoreLabel.SetActive(true);
    }

    IEnumerator ExpBonus () {
        yield return new WaitForSeconds(1);
        // The targets are given in world space, so they are turned into this panel's local space
        // with z flattened for TweenPosition.
        Vector3 localCoinTarget = transform.InverseTransformPoint(coinTarget.position);
        localCoinTarget.z = 0;
        Vector3 localStarTarget = transform.InverseTransformPoint(starTarget.position);
        localStarTarget.z = 0;
        // Starts one coin and one star every 0.17777 seconds, each flying 0.67777 seconds. The two
        // arrays may differ in length.
        for (int i = 0; (i < coins.Length) || (i < stars.Length); ++i) {
            if (i < coins.Length) {
                TweenPosition.Begin(coins[i], 0.67777f, localCoinTarget);
            }
            if (i < stars.Length) {
                TweenPosition.Begin(stars[i], 0.67777f, localStarTarget);
            }
            yield return new WaitForSeconds(0.17777f);


        }
        AM.sfx.PlayOneShot(starClip);
        yield return new WaitForSeconds(0.6f);
        // Counts up to startCoins plus bonusCoins. Coins for passing levels are left out here and
        // appear at the end.
        TweenNumber.Begin(totalCoinsLabel.gameObject, 0.5f, game.startCoins + game.bonusCoins);
        float from = game.oldPercentage;
        float to = game.newPercentage;
        // On a level-up the bar first fills to 100%, then jumps to the new level's progress below.
        if (game.oldLevel != game.newLevel) {
            to = 1;
        }
        float duration = 1.0f;
        float elapsed = 0;
        while (elapsed < duration) {
            elapsed += Time.deltaTime;
            float p = Mathf.Clamp01(Mathf.Lerp(from, to, elapsed / duration));
            percentLabel.text = string.Format("{0:P0}", p);
            expSlider.sliderValue = p;
            yield return null;
        }
        if (game.oldLevel != game.newLevel) {
            levelUp.SetActive(true);
            yield return new WaitForSeconds(1.0f);
        }
        levelLabel.text = game.newLevel.ToString();
        percentLabel.text = string.Format("{0:P0}", game.newPercentage);
        expSlider.sliderValue = game.newPercentage;
        // The final total comes from the model, so it also includes the coins for passing levels.
        totalCoinsLabel.Number = ItemsModel.instance.GetCoins();
    }

    public void BackAction () {
        ChartBoostDone();
    }

    /// <summary>
    /// Shows the menu and turns off both the game and this panel.
    /// </summary>
    void ChartBoostDone () {
        menu.SetActive(true);
        game.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ShowEXP () {
        PJUtils.ShowMessage(string.Format("Score Bonus +{0}%", ExpModel.instance.Level), string.Empty);
    }
}

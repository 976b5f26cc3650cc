/*
 * Runs one play session on a board. NewGame resets the counters and calls NewLevel, which sets the
 * board's colours, coins and score target. AddScore and AddBonus raise the score, save it to
 * PlayerPrefs and show the clear banner once per level. SettleGame then picks one of three paths:
 * move to the next level, offer a revive, or run DoSettleGame. DoSettleGame turns the score into
 * experience and coins and opens the game-over panel. Save and Load share one set of PlayerPrefs
 * keys. HUD, ItemManager, ItemsModel and ExpModel are the shared state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game : MonoBehaviour {
    public static Game instance;
    public int score;
    public int level;
    public int combo;
    public int target;
    public int bubbles;
    public int startCoins;
    public int coins;

    /// <summary>
    /// Score multiplier tied to the colour count: 4 colours give 1 and 5 colours give 3.
    /// </summary>
    public int factor;

    public int totalScore;
    public int bonusScore;
    public float bonusExp;
    public int bonusCoins;

    public bool gameOver;

    private float lastRemTime;

    public int chains;

    public int baseScore;

    public int oldLevel;
    public int newLevel;
    public float oldPercentage;
    public float newPercentage;
    public GameObject revive;
    public GameObject newheal;
    public bool doubleCoins;

    public Board board;

    public NumberLabel scoreLabel;

    public NumberLabel comboLabel;
    


    public UILabel levelLabel;

    public UISlider progressSlider;

    public UIFilledSprite reviveCountDown;
    public GameObject clear;
    public bool cleared;

    public Transform levelUpPrefab;
    public GameObject gameOverPanel;
    public GameObject saveNode;
    public UISprite kitty;
    private HUD _hud;

    /// <summary>
    /// Looks up the scene's HUD on first use and caches it.
    /// </summary>
    public HUD hud {
        get {
            if (_hud == null) {
                _hud = FindObjectOfType(typeof(HUD)) as HUD;
            }
            return _hud;
        }
    }

    private bool mStarted = false;
    public AudioClip startClip;
    public AudioClip reviveClip;
    public AudioClip gameOverClip;

    void Awake () {
        instance = this;

    }

    /// <summary>
    /// OnEnable runs before Start on the first activation and returns early while mStarted is
    /// false. Calling it here makes the first NewGame happen after Start. Later re-enables start a
    /// new game directly.
    /// </summary>
    void Start () {
        mStarted = true;
        OnEnable();
    }

    void OnEnable () {
        if (!mStarted)
            return;
        hud.levelInfo.SetActive(false);
        hud.starsDock.SetActive(true);
        hud.starsButton.collider.enabled = true;
        NewGame();
    }

    public void NewGame () {

        level = 0;
        score = 0;
        combo = 0;
        target = 0;
        cleared = false;
        gameOver = false;
        coins = 0;
        bubbles = 0;
        baseScore = 0;

        ItemsModel.instance.ClearFillTimes();
        ItemManager.instance.ClearCounts();

        // NewLevel adds one to level, so a fresh game starts at level 1.
        NewLevel();
    }

    public void Smile () {
        // Stopping by name first restarts the 3 second timer if the kitty is already smiling.
        StopCoroutine("DoSmile");
        StartCoroutine("DoSmile");
    }

    public IEnumerator DoSmile () {
        kitty.spriteName = "kitty-01";
        kitty.MakePixelPerfect();
        yield return new WaitForSeconds(3.0f);
        kitty.spriteName = "kitty-02";
        kitty.MakePixelPerfect();
    }

    public void NewLevel () {
        level += 1;
        kitty.spriteName = "kitty-02";
        kitty.MakePixelPerfect();
		ItemManager.instance.Clear ();
        // Levels 1 to 10 give (int)(0..0.9)+4 = 4 colours, and level 11 and up give 5 because of
        // the cap. Board coins grow every 2.5 levels: level 1 gives 1 and level 4 gives (int)1.2+1
        // = 2.
        board.colors = Mathf.Min(5, (int)((level - 1) / 10f) + 4);
        factor = (board.colors - 4) * 2 + 1;
        board.coins = (int)((level - 1) / 2.5f) + 1;

        cleared = false;
        chains = 0;
        // The target is an increment on the current score. At level 1 with 4 colours it is
        // 1400+100-0-500 = 1000 times factor 1. From level 6 on, the Max term is 0. At level 11
        // with 5 colours it is (1400+1100-700)*3 = 5400.
        target = score + (1400 + level * 100 - (board.colors - 4) * 700 - Mathf.Max(0, 600 - level * 100)) * factor;
        // baseScore marks where this level started, so the progress bar measures only this level's
        // share.
        baseScore = score;
        board.ClearBoard();
        board.NewBoard();

        progressSlider.sliderValue = 0;
        Refresh();
        Save();
        StartCoroutine(BlinkTarget());
    }

    /// <summary>
    /// Holds yellow for 1 second, then runs three red, yellow, white cycles of 0.2 seconds each,
    /// and ends on yellow, about 2.8 seconds in all.
    /// </summary>
    public IEnumerator BlinkTarget () {
        UILabel label1 = comboLabel.GetComponent<UILabel>();
        UILabel label2 = levelLabel.GetComponent<UILabel>();
        label1.color = Color.yellow;
        label2.color = Color.yellow;
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 3; ++i) {
            label1.color = Color.red;
            label2.color = Color.red;
            yield return new WaitForSeconds(0.2f);
            label1.color = Color.yellow;
            label2.color = Color.yellow;
            yield return new WaitForSeconds(0.2f);
            label1.color = Color.white;
            label2.color = Color.white;
            yield return new WaitForSeconds(0.2f);
        }
        label1.color = Color.yellow;
        label2.color = Color.yellow;

    }

    /// <summary>
    /// Marks the saved game as finished and logs END_GAME with one item_N entry per used count,
    /// with N starting at 1, plus the coins earned this game.
    /// </summary>
    public void GameOver () {
        UserData.instance.SetGameUnfinished(false);
        NGUITools.SetActive(gameOverPanel, true);
        gameOver = true;

        ItemManager manager = ItemManager.instance;
        Dictionary<string, string> para = new Dictionary<string, string>();
        for (int i = 0; i < manager.usedCounts.Length; ++i) {
            para["item_" + (i + 1)] = manager.usedCounts[i].ToString();
        }
        para["coins"] = coins.ToString();
        FlurryManager.instance.LogEvent("END_GAME", para);
    }

    /// <summary>
    /// A tween length of 0 sets the score label at once. The combo label shows the target, not a
    /// combo. SyncProgress is restarted by name so only one bar animation runs.
    /// </summary>
    public void Refresh (bool tween = false) {

        levelLabel.text = level.ToString();
        if (tween) {
            TweenNumber.Begin(scoreLabel.gameObject, 0.5f, score);
        } else {
            TweenNumber.Begin(scoreLabel.gameObject, 0, score);
        }
        comboLabel.Number = target;
        hud.Refresh();
        StopCoroutine("SyncProgress");
        StartCoroutine("SyncProgress");
    }

    private IEnumerator SyncProgress () {
        float from = progressSlider.sliderValue;
        // Fraction of this level's span reached. For example, base 1000, target 2800 and score
        // 1900 give 900/1800 = 0.5.
        float to = (score - baseScore) * 1.0f / (target - baseScore);
        if (Mathf.Approximately(from, to))
            yield break;
        float duration = 0.5f;
        float elapsed = 0;
        while (elapsed < duration) {
            progressSlider.sliderValue = Mathf.Lerp(from, to, elapsed / duration);
            yield return null;
            elapsed += Time.deltaTime;
        }
        // The loop can stop short of 1, so the exact end value is set afterwards.
        progressSlider.sliderValue = to;
    }

    public bool CheckWin () {
        // A level counts as won only when the target is met and the board has no moves left.
        return score >= target && !board.CheckMoves();
    }

    public void GameWin () {
        Transform levelup = Instantiate(levelUpPrefab) as Transform;
        levelup.position = new Vector3(0, 0, 100);
    }

    /// <summary>
    /// count holds coins in its hundreds and removed bubbles in the remainder. For 212, coinBase is
    /// 2, giving 10 coins (16 when ad-free) and 12 bubbles worth 12*12*5*factor = 720 at factor 1.
    /// Returns only the points of this removal.
    /// </summary>
    public int AddScore (int count) {
        int coinBase = count / 100;
        int coinFactor = 5;
        if (AdsManager.instance.IsAdFree()) {
            coinFactor = 8;
        }
        coins += coinBase * coinFactor;
        ItemsModel.instance.AddCoins(coinBase * coinFactor);
        count = count % 100;
        bubbles += count;
        // Lifetime bubble total, read back by the high score screen.
        int totalBubbles = PlayerPrefs.GetInt("total_bubbles") + count;
        PlayerPrefs.SetInt("total_bubbles", totalBubbles);
        int lScore = count * count * 5 * factor;
        score += lScore;
        Refresh(true);
        Save();
        StartCoroutine("CheckClear");

        return lScore;
    }

    /// <summary>
    /// The bonus may be negative, and the score is floored at 0.
    /// </summary>
    public void AddBonus (int score) {
        this.score += score;
        this.score = Mathf.Max(0, this.score); //不能低于0
        Refresh(true);
        Save();
        StartCoroutine("CheckClear");
    }

    private IEnumerator CheckClear () {
        // cleared is reset only in NewLevel, so the 2.5 second clear banner shows at most once per
        // level.
        if (cleared)
            yield break;
        if (score >= target) {
            cleared = true;
            clear.SetActive(true);
            yield return new WaitForSeconds(2.5f);
            clear.SetActive(false);
        }

    }

    /// <summary>
    /// Writes the keys that Load reads back.
    /// </summary>
    public void Save (bool withBoard = false) {
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("combo", combo);
        PlayerPrefs.SetInt("target", target);
        PlayerPrefs.SetInt("bubbles", bubbles);
        PlayerPrefs.SetInt("game_coins", coins);
        PlayerPrefs.SetInt("game_over", gameOver ? 1 : 0);
        PlayerPrefs.SetInt("factor", factor);
        PlayerPrefs.SetInt("base_score", baseScore);
    }

    /// <summary>
    /// Reads back the values Save wrote, redraws the labels, then has the board restore its cells
    /// and fall.
    /// </summary>
    public void Load () {
        score = PlayerPrefs.GetInt("score");
        level = PlayerPrefs.GetInt("level");
        combo = PlayerPrefs.GetInt("combo");
        target = PlayerPrefs.GetInt("target");
        bubbles = PlayerPrefs.GetInt("bubbles");
        coins = PlayerPrefs.GetInt("game_coins");
        gameOver = PlayerPrefs.GetInt("game_over") == 1;
        factor = PlayerPrefs.GetInt("factor");
        baseScore = PlayerPrefs.GetInt("base_score");
        Refresh();
        board.Restore();
        board.Fall();
    }

    /// <summary>
    /// Pauses the music and plays the revive animation with sound cues at 0.7 and 1.6 seconds, then
    /// waits for the animation to end. Setting the score to the target makes NewLevel carry on as
    /// if the level had been cleared, with the new target and base built on it.
    /// </summary>
    public IEnumerator Revive () {
        saveNode.SetActive(false);
        StopCoroutine("SettleGame");
        AM.bgm.Pause();
        revive.SetActive(true);
        newheal.SetActive(false);
        revive.animation.Play("Revive");
        AM.sfx.PlayOneShot(reviveClip);
        yield return new WaitForSeconds(0.7f);
        newheal.SetActive(true);
        yield return new WaitForSeconds(0.9f);
        AM.sfx.PlayOneShot(startClip);
        while (revive.animation.isPlaying) {
            yield return null;
        }
        revive.SetActive(false);
        instance.score = instance.target;
        NewLevel();
        AM.bgm.Play();
    }

    public void DoSettleGame () {
        revive.SetActive(false);
        // The bonus is ExpModel.Level percent of the score. For level 5 and score 20000 that is
        // 1000, so the total is 21000 and bonusExp is 210, or 273 when the item ratio is 1.3.
        bonusScore = (int)(ExpModel.instance.Level * 0.01f * score);
        totalScore = bonusScore + score;
        bonusExp = totalScore * 0.01f;
        if (Mathf.Approximately(ItemManager.instance.ratio, 1.3f)) {
            bonusExp *= ItemManager.instance.ratio;
        }
        oldLevel = ExpModel.instance.Level;
        oldPercentage = ExpModel.instance.GetProgress();
        ExpModel.instance.Exp += bonusExp;
        newLevel = ExpModel.instance.Level;
        newPercentage = ExpModel.instance.GetProgress();
        // startCoins is taken before this game's coins are added. The game-over panel counts up
        // from it.
        startCoins = ItemsModel.instance.GetCoins();
        int bonusPassedCoins = 0;
        // Each level passed pays 50 times the new level. Going from 5 to 7 pays 300 + 350 = 650.
        for (int i = oldLevel + 1; i <= newLevel; ++i) {
            bonusPassedCoins += i * 50;
        }
        ItemsModel.instance.AddCoins(bonusPassedCoins);
        // Integer division drops the remainder: 21000 gives 2*10 = 20, so the floor of 200
        // applies, and 350000 gives 350. Ad-free play doubles the result.
        bonusCoins = Mathf.Max(200, totalScore / 10000 * 10);
        if (AdsManager.instance.IsAdFree())
            bonusCoins *= 2;
        ItemsModel.instance.AddCoins(bonusCoins);
        Refresh();
        UserData.instance.SaveScore(level, totalScore);
        GameOver();
    }

    /// <summary>
    /// Runs once per settle. It goes to the next level on a win, or shows the lost panel with the
    /// revive choice when ItemManager allows a revive. Otherwise it ends the game.
    /// </summary>
    public IEnumerator SettleGame () {
        if (instance.CheckWin()) {
			NewLevel ();
        } else if (ItemManager.instance.CanRevive()) {
            revive.SetActive(true);
            saveNode.SetActive(true);
            revive.animation.Play("Lost");
            newheal.SetActive(false);
            AM.sfx.PlayOneShot(gameOverClip);
		} else {
			DoSettleGame ();
		}
		yield break;
    }

}

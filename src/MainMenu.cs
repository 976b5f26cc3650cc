/*
 * Main menu screen. On each enable after Start it sets the HUD to its menu layout, asks Game
 * Center for a refresh and handles interstitial ads. It counts menu visits and shows the reward
 * panel when one is pending. Refresh shows rank, percentile, top score and the award name with its
 * sprite, and runs again whenever Game Center reports new data.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public NumberLabel rankLabel;
    public NumberLabel scoreLabel;
    public NumberLabel descLabel;
    public UILabel awardLabel;
    public UISprite awardSprite;
    public Transform infoNode;
    public GameObject topScore;
    public GameObject reward;

    public GameObject[] secondShowObjects;

    public HUD hud {
        get {
            if (_hud == null) {
                _hud = FindObjectOfType(typeof(HUD)) as HUD;
            }
            return _hud;
        }
    }

    private HUD _hud;
    private bool mStarted = false;

    /// <summary>
    /// The handler is added before mStarted is set, and OnEnable is then called by hand, because
    /// the first OnEnable ran before Start and skipped its work.
    /// </summary>
    void Start () {

        GameCenter.instance.refreshHandler += delegate(GameCenterRecord obj) {
            Refresh();
        };

        mStarted = true;

        OnEnable();
    }

    void OnEnable () {
        if (!mStarted)
            return;
        hud.levelInfo.SetActive(true);
        hud.starsDock.SetActive(false);
        hud.starsButton.collider.enabled = false;
        hud.Refresh();
        hud.HidePopup();
        GameCenter.instance.Refresh(0);

        // When not ad-free, shows a cached interstitial if there is one, and otherwise starts
        // caching one for a later visit.
        if (!AdsManager.instance.IsAdFree() && !ChartBoostManager.instance.ShowCachedInterstitial())
            ChartBoostManager.instance.CacheInterstitial();

        Refresh();
        topScore.SetActive(false);

        ItemsModel.instance.IncMainMenuTimes();

        // A pending reward takes priority, so an interstitial is shown only when there is no
        // reward.
        if (ItemsModel.instance.HasNewReward()) {
            reward.SetActive(true);
        } else if (!AdsManager.instance.IsAdFree() && ChartBoostManager.instance.HasCachedInterstitial())
            ChartBoostManager.instance.ShowInterstitial();

        // The count was raised just above, so the first visit reads 1 and these objects stay
        // hidden until the second.
        if (ItemsModel.instance.GetMainMenuTimes() <= 1) {
            foreach (GameObject obj in secondShowObjects)
                obj.SetActive(false);
        } else {
            foreach (GameObject obj in secondShowObjects)
                obj.SetActive(true);
        }
    }

    private void Refresh () {
        GameCenterRecord record = GameCenter.instance.GetRecord(0, 0);
        // A missing record or rank 0 both count as unranked, and the percentile label is hidden.
        if (record == null || record.rank == 0) {
            rankLabel.SetText("no rank");
            descLabel.gameObject.SetActive(false);
        } else {
            rankLabel.Number = record.rank;
            descLabel.gameObject.SetActive(true);
            // Share of players at or below this rank. Rank 1 of 100 gives 1 and rank 51 of 100
            // gives 0.5.
            descLabel.Number = 1 - (float)(record.rank - 1) / record.totalPlayers;
        }
        awardLabel.text = string.Format("{0}(lv.{1})", ExpModel.instance.GetAward(), ExpModel.instance.Level);
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(infoNode, awardLabel.transform);
        scoreLabel.Number = UserData.instance.GetTopScore();
        awardSprite.spriteName = "soldier" + ExpModel.instance.GetAwardIndex();
        // Puts the sprite centre 6 units left of the label's left edge, worked out from the bounds
        // relative to infoNode.
        awardSprite.transform.localPosition = bounds.center - new Vector3(bounds.extents.x + 6, 0, 0);
        awardSprite.MakePixelPerfect();
    }

}

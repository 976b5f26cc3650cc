/*
 * Shop screen. While it is enabled, the HUD shows the stars dock with its button clickable and
 * hides level info. The HUD's earlier state is saved on enable and put back on disable. Refresh
 * updates the HUD and hides the remove-ads button for ad-free players, and it runs after every
 * completed purchase. Enabling it also unchecks the brush button if one exists.
 */
using UnityEngine;


public class Shop : MonoBehaviour {
    public static Shop instance;

    public HUD hud {
        get {
            if (_hud == null) {
                _hud = FindObjectOfType(typeof(HUD)) as HUD;
            }
            return _hud;
        }
    }

    public BrushButton brush {
        get {
            if (_brush == null) {
                _brush = FindObjectOfType(typeof(BrushButton)) as BrushButton;
            }
            return _brush;
        }
    }

    private HUD _hud;
    private BrushButton _brush;
    private bool mStarted = false;
    private bool mLevelInfo;
    private bool mStarsButton;
    public AudioClip failClip;
    public GameObject removeAdsButton;

    void Awake () {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // The handler is added once here, so re-enabling the shop does not add it again.
        mStarted = true;
        //events
        StoreManager.instance.purchaseDoneHandler += Refresh;
        OnEnable();

    }

    void OnEnable () {
        if (!mStarted)
            return;
        Refresh();
        // The HUD state is saved before it is changed so OnDisable can put it back.
        mLevelInfo = hud.levelInfo.activeSelf;
        mStarsButton = hud.starsDock.activeSelf;
        hud.levelInfo.SetActive(false);
        hud.starsDock.SetActive(true);
        hud.starsButton.collider.enabled = true;
        //顺手清理brush
        if (brush != null)
            brush.checkbox.isChecked = false;
    }

    void OnDisable () {
        hud.levelInfo.SetActive(mLevelInfo);
        hud.starsDock.SetActive(mStarsButton);
        // The stars button's clickability is restored from the dock's saved visibility, not saved
        // on its own.
        hud.starsButton.collider.enabled = mStarsButton;
    }

    /// <summary>
    /// The remove-ads button is only ever hidden here, never shown again.
    /// </summary>
    void Refresh () {
        hud.Refresh();
        if (AdsManager.instance.IsAdFree())
            removeAdsButton.SetActive(false);
    }


}

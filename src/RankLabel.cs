/*
 * On each enable, the label shows the Game Center rank with thousands separators, or "no rank"
 * when there is no record or the rank is 0.
 */
using UnityEngine;

public class RankLabel : MonoBehaviour {
    UILabel _label;

    UILabel label {
        get {
            if (_label == null) {
                _label = GetComponent<UILabel>();
            }
            return _label;
        }
    }

    void OnEnable () {
        Refresh();
    }

    protected void Refresh () {
        GameCenterRecord record = GameCenter.instance.GetRecord(0, 0);
        if (record == null || record.rank == 0) {
            label.text = "no rank";
        } else {
            label.text = string.Format("{0:N0}", record.rank);
        }
    }
}

/*
 * Clicking clears UserData's unfinished-game flag.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    void OnClick() {
        UserData.instance.SetGameUnfinished(false);
    }
}

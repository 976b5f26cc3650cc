using UnityEngine;

/// <summary>
/// Destroys its own GameObject when clicked.
/// </summary>
public class TestFillButton : MonoBehaviour
{
    void OnClick() {
        Destroy(gameObject);
    }
}

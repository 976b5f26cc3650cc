/*
 * Calls Refresh on each click and each enable. On enable it also starts Blink by name, which
 * yields once per frame while the object stays active.
 */
using UnityEngine;
using System.Collections;

public class FillAllButton : MonoBehaviour {

    public UILabel priceLabel;
    public GameObject price;
    public GameObject text;

    void OnClick () {
        Refresh ();
    }

    void OnEnable () {
        Refresh ();
        StartCoroutine ("Blink");
    }

    public void Refresh () {
    }

    private IEnumerator Blink () {
        while (true) {
            yield return null;
        }
    }
}

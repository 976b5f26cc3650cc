/*
 * Swaps the sprite between two frames four times, 0.3 seconds apart, then holds the first frame
 * for 4 seconds, and repeats.
 */
using UnityEngine;
using System.Collections;

public class Kitty : MonoBehaviour
{	
	private UISprite sprite;
	
	void Awake() {
		sprite = GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Unity stops the coroutine when the object is disabled, so each enable starts the cycle
	/// again.
	/// </summary>
	void OnEnable() {
		StartCoroutine(Smile());
	}
	
	IEnumerator Smile() {
		while (true) {
			sprite.spriteName = "kitty-01";
			yield return new WaitForSeconds(0.3f);
			sprite.spriteName = "kitty-02";
			yield return new WaitForSeconds(0.3f);
			sprite.spriteName = "kitty-01";
			yield return new WaitForSeconds(0.3f);
			sprite.spriteName = "kitty-02";
			yield return new WaitForSeconds(0.3f);
			sprite.spriteName = "kitty-01";
			yield return new WaitForSeconds(4);			
		}
	}
}

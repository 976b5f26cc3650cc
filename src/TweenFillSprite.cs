/*
 * A UITweener that moves a UISprite's fill amount from one value to another. Begin starts from the
 * current fill, and a duration of zero or less jumps straight to the target.
 */
using UnityEngine;

/// <summary>
/// Tween the sprite's fill amount.
/// </summary>
public class TweenFillSprite : UITweener
{	
	private UISprite _sprite;
	
	public UISprite sprite {
		get {
			if (_sprite == null)
				_sprite = GetComponent<UISprite>();
			
			return _sprite;
		}
	}
	
	/// <summary>
	/// With from 0.25 and to 1, a tween factor of 0.5 gives a fill of 0.625.
	/// </summary>
	public float from = 1f;
	public float to = 1f;
	
	/// <summary>
	/// Without a UISprite, reads return 0 and writes are ignored.
	/// </summary>
	public float number {
		get {
			if (sprite != null) {
				return sprite.fillAmount;
			}
			
			return 0;
		}
		set {
			if (sprite != null) {
				sprite.fillAmount = value;
			}
		}
	}
	
	/// <summary>
	/// Tween's current value.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished) { number = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Tween the value.
	/// </summary>
	static public TweenFillSprite Begin (GameObject go, float duration, float number)
	{
		TweenFillSprite comp = UITweener.Begin<TweenFillSprite>(go, duration);
		// Starts from whatever fill the sprite has now, so a tween started mid-tween continues
		// from there.
		comp.from = comp.number;
		comp.to = number;

		// A zero or negative duration applies the final value at once and disables the tweener.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

using UnityEngine;

/// <summary>
/// On press-down, plays one clip picked at random from clips.
/// </summary>
public class RandomButtonSound : MonoBehaviour 
{
	public AudioClip[] clips;
	
	void OnPress(bool isPressed) 
	{
		if (isPressed) {
			AM.sfx.PlayOneShot(PJUtils.Random(clips));
		}
	}
}

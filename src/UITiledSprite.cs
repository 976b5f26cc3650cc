using UnityEngine;

/// <summary>
/// UI Tiled Sprite is a sprite whose entire texture's area gets repeated, creating a tiled pattern.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Only the sprite type differs from the sliced base; everything else is inherited.
	/// </summary>
	public override UISprite.Type type { get { return UISprite.Type.Tiled; } }
}

/*
 * When the pause panel is enabled, it unchecks the brush button's checkbox. The brush button is
 * found once in the scene and cached.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	private HUD _hud;
	
	public HUD hud {
		get {
			if (_hud == null) {
				_hud = Object.FindObjectOfType(typeof(HUD)) as HUD;
			}
			
			return _hud;
		}
	}
	
	private BrushButton _brush;
	
	public BrushButton brush {
		get {
			if (_brush == null) {
				_brush = Object.FindObjectOfType(typeof(BrushButton)) as BrushButton;
			}
			
			return _brush;
		}
	}
	
	void OnEnable() {
		brush.checkbox.isChecked = false;
	}
}

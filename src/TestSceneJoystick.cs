/*
 * On every press, moves a joystick widget to the pressed spot by converting the main camera's ray
 * origin into canvas units. Start derives the scale factors from the CanvasScaler reference
 * resolution, mapping world x of ±9 and y of ±5 onto the canvas half-extents.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSceneJoystick : MonoBehaviour {

	public RectTransform _UI_Joystick;
	public Canvas _UI_Canvas_Joystick;
	public JoystickTouchZone _Joystick;

	private float _ScreenPoint_MAX_WIDTH = 9f;
	private float _ScreenPoint_MAX_HEIGHT = 5f;

	private float _Half_Width;
	private float _Half_Height;
	private float _BASE_WIDTH;
	private float _BASE_HEIGHT;
    
    void Start() {
		Vector2 referenceResolution = _UI_Canvas_Joystick.GetComponent<CanvasScaler>().referenceResolution;
		_Half_Width = referenceResolution.x / 2;
		_Half_Height = referenceResolution.y / 2;
		// For example, a 1280x720 reference gives 640/9 ≈ 71.1 and 360/5 = 72 canvas units per
		// world unit.
		_BASE_WIDTH = _Half_Width / _ScreenPoint_MAX_WIDTH;
		_BASE_HEIGHT = _Half_Height / _ScreenPoint_MAX_HEIGHT;
    }

	void Update () {

		if(Input.GetMouseButtonDown(0)) {
			// The ray origin is scaled into anchored coordinates, so world x 4.5 becomes about 320
			// at that resolution.
			float x = _BASE_WIDTH * Camera.main.ScreenPointToRay(Input.mousePosition).origin.x;
			float y = _BASE_HEIGHT * Camera.main.ScreenPointToRay(Input.mousePosition).origin.y;

			_UI_Joystick.anchoredPosition = new Vector2(x , y);
		}
	}
}

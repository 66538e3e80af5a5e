/*
 * Virtual joystick for play. A pointer press puts the knob (myTransform) back at the centre of its
 * base and records that point as origin. Dragging moves the knob with the pointer, holds it within
 * 100 units of the base (paTransform) and sends a compass angle to TargetObject by SendMessage.
 * isClick is true only between the first drag event and release, and Degree keeps its last value
 * after release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickTouchZone : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	[Header("- Camera -")]
	public Camera _UI_Camera;

	[Header("- Attribute -")]
	public bool isClick;
	public float Degree;

	public GameObject TargetObject;
	public string Message;

	[Header("- Joystick -")]
	public RectTransform _UI_Joystick;
	public Canvas _UI_Canvas_Joystick;
	public RectTransform myTransform;
	public RectTransform paTransform;

	private Vector2 origin;
	private Vector2 buttonDis;

	private float _ScreenPoint_MAX_WIDTH = 9f;
	private float _ScreenPoint_MAX_HEIGHT = 5f;

	private float _Half_Width;
	private float _Half_Height;
	private float _BASE_WIDTH;
	private float _BASE_HEIGHT;

	void Start()
	{
		origin = myTransform.position;

		Vector2 referenceResolution = _UI_Canvas_Joystick.GetComponent<CanvasScaler>().referenceResolution;
		_Half_Width = referenceResolution.x / 2;
		_Half_Height = referenceResolution.y / 2;
		_BASE_WIDTH = _Half_Width / _ScreenPoint_MAX_WIDTH;
		_BASE_HEIGHT = _Half_Height / _ScreenPoint_MAX_HEIGHT;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0)) {
			float x = _BASE_WIDTH * _UI_Camera.ScreenPointToRay(Input.mousePosition).origin.x;
			float y = _BASE_HEIGHT * _UI_Camera.ScreenPointToRay(Input.mousePosition).origin.y;

			if(x < 0) {
			}
		} 
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!isClick)
		{
			// Recentring before origin is read makes angles relative to the base's centre, not to
			// where the knob last was.
			myTransform.gameObject.transform.localPosition = new Vector3(0, 0, 0);

			origin = myTransform.position;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Release recentres the knob and clears the drag flag.
		myTransform.gameObject.transform.localPosition = new Vector3(0,0,0);
		isClick = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		// The flag is set by dragging, not by pressing, so a tap without movement never sets it.
		isClick = true;
		myTransform.position = eventData.position;
		Vector2 pos = (Vector2)myTransform.position - origin;
		// 0° is up and the angle grows clockwise: a drag straight down gives 180 and a drag to the
		// left gives 270.
		Degree = (Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg + 360) % 360;
		float dis = Vector3.Distance(myTransform.position, paTransform.position);

		if (dis > 100)
        {
			// The knob is pulled back along its direction onto a 100-unit circle around the base.
			myTransform.position = paTransform.position + (myTransform.position - paTransform.position).normalized * 100;
		}

		if (TargetObject != null)
		{
			// Each drag event sends the angle, so the receiver sees every movement.
			TargetObject.SendMessage(Message, Degree);
		}
	}
}

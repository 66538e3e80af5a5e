/*
 * Prototype virtual joystick. A press in the left half moves the joystick widget, and dragging
 * moves the knob (myTransform) around its base (paTransform). Each drag computes a compass angle
 * that SendMessage delivers to TargetObject. Press, drag and release come in as EventSystem
 * pointer callbacks, while the widget move runs from polled mouse input in Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestTouchZone : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public RectTransform _UI_Joystick;
	public Canvas _UI_Canvas_Joystick;

	private float _ScreenPoint_MAX_WIDTH = 9f;
	private float _ScreenPoint_MAX_HEIGHT = 5f;

	private float _Half_Width;
	private float _Half_Height;
	private float _BASE_WIDTH;
	private float _BASE_HEIGHT;

	/// <summary>
	/// True from pointer down to pointer up, so a second down during a press is ignored.
	/// </summary>
	public bool isClick;
	/// <summary>
	/// origin is the knob position at the press, and buttonDis is the press point's offset from it.
	/// </summary>
	Vector2 origin, buttonDis;

	public RectTransform myTransform;
	public RectTransform paTransform;

	public float Degree;

	public GameObject TargetObject;
	public string Message;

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
        if (Input.GetMouseButtonDown(0))
        {
			float x = _BASE_WIDTH * Camera.main.ScreenPointToRay(Input.mousePosition).origin.x;
			float y = _BASE_HEIGHT * Camera.main.ScreenPointToRay(Input.mousePosition).origin.y;

			// Only presses with a negative scaled x, left of the centre, move the widget.
			if(x < 0) {
				_UI_Joystick.anchoredPosition = new Vector2(x , y);
			}
        }
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!isClick)
		{
			origin = myTransform.position;
			buttonDis = eventData.position - origin;
			isClick = true;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// Release puts the knob back at its parent's local centre.
		myTransform.gameObject.transform.localPosition = new Vector3(0,0,0);
		isClick = false;
	}

	public void OnDrag(PointerEventData eventData)
	{
		myTransform.position = eventData.position;
		Vector2 pos = (Vector2)myTransform.position - origin;
		// Atan2(x, y) puts 0° straight up and grows clockwise: right gives 90, down 180, and left
		// gives -90 + 360 = 270. The angle uses the pointer position before the clamp below.
		Degree = (Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg + 360) % 360;
		float dis = Vector3.Distance(myTransform.position, paTransform.position);

		// The knob is held within 100 units of the base; a pointer 150 units right of it leaves
		// the knob 100 units right.
		if (dis > 100)
        {
			myTransform.position = paTransform.position + (myTransform.position - paTransform.position).normalized * 100;
		}

		if (TargetObject != null)
		{
			// Sent on every drag event, so Message must name a method on TargetObject that accepts
			// the float angle.
			TargetObject.SendMessage(Message, Degree);
		}
	}
}

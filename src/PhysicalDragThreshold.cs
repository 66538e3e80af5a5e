/*
 * Sets the event system's drag threshold from a physical distance, so a drag needs the same finger
 * travel on screens of any pixel density.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PhysicalDragThreshold : MonoBehaviour
{
	const float inchToCm = 2.54f;

	[SerializeField]
	private EventSystem eventSystem = default;
	[SerializeField]
	private float dragThresholdCM = 0.5f;
	private void Start()
	{
		if (eventSystem == null)
		{
			eventSystem = GetComponent<EventSystem>();
		}

		SetDragThreshold();
	}


	private void SetDragThreshold()
	{
		if (eventSystem != null)
		{
			// Converts centimetres to pixels. For example, 0.5 cm at 320 dpi gives 0.5 × 320 /
			// 2.54 ≈ 62.99, which truncates to 62. A reported dpi of 0 gives a threshold of 0.
			eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
		}
	}
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 슬롯 터치 체크
/// </summary>
public class UIGameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool isClick;
	public GameObject TargetObject;
	public string Message;
	public bool OneClick = true;

    private void Update()
    {
        if (!OneClick && isClick && TargetObject != null)
        {
            TargetObject.SendMessage(Message); // 메시지 전송
        }
    }

    public void OnPointerDown(PointerEventData eventData) // 클릭 시 호출
    {
        if (!isClick)
        {
            if (OneClick && TargetObject != null)
            {
                TargetObject.SendMessage(Message); // 메시지 전송
            }

            isClick = true; // 클릭 체크
        }
    }

    public void OnPointerUp(PointerEventData eventData) // 클릭 마치면 호출
    {
        isClick = false; // 클릭 체크 해제
    }	
}

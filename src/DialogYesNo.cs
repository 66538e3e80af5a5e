/*
 * A yes/no dialog that shows a localized message and hands the caller's click events to its
 * buttons. Each button also closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 2021.08.09
/// YesNo Dialog
/// </summary>
public class DialogYesNo : MonoBehaviour {

	/// <summary> 알림 Text UI </summary>
	public Text _TxtMsg;
	/// <summary> YES 버튼 </summary>
	public Button _BtnYes;
	/// <summary> NO 버튼 </summary>
	public Button _BtnNo;

	#region<< UI >>
	public void ShowDialog(string msg_code, Button.ButtonClickedEvent btnEvent, Button.ButtonClickedEvent btnCancelEvent = null)
	{
		gameObject.SetActive(true);
		
		_TxtMsg.text = I2.Loc.ScriptLocalization.Get(msg_code);

		// The caller's event object becomes the button's event itself, so the closing listener
		// added below goes onto that same object.
		_BtnYes.onClick = btnEvent;
		if (btnCancelEvent != null)
		{
			_BtnNo.onClick = btnCancelEvent;
		}
		else
        {
			// With no cancel event, the No button's old listeners are cleared so that it only
			// closes the dialog.
			_BtnNo.onClick.RemoveAllListeners();
        }


		// YES, NO Click Event
		_BtnYes.onClick.AddListener(()=> 
		{
			CloseDialog();
		});

		_BtnNo.onClick.AddListener(() =>
		{
			CloseDialog();
		});
	}

	public void CloseDialog()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Ok 버튼 클릭
	/// </summary>
	public void OnBtnYesClick()
	{
		CloseDialog();
	}
	/// <summary>
	/// Exit 버튼 클릭
	/// </summary>
	public void OnBtnNoClick()
	{
		CloseDialog();
	}
	#endregion
}

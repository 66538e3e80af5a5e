/*
 * A notice dialog: ShowDialog shows it and fills the text with the localized I2 string for the
 * given term, and the OK button or CloseDialog hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 2021.08.09
/// Ok Dialog
/// </summary>
public class DialogOk : MonoBehaviour {

	/// <summary> 알림 Text UI </summary>
	public Text _TxtMsg;

	#region<< UI >>
	/// <summary>
	/// 버튼키 클릭시 실행
	/// </summary>
	public void ShowDialog(string msg_code)
	{
		gameObject.SetActive(true);
		
		_TxtMsg.text = I2.Loc.ScriptLocalization.Get(msg_code);
	}

	public void CloseDialog()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Ok 버튼 클릭
	/// </summary>
	public void OnBtnOkClick()
	{
		CloseDialog();
	}
	#endregion
}

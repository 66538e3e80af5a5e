/*
 * Toggles the effect-sound and BGM settings stored in ManagerGame between 1 and 0. Each setting
 * that is not 1 shows a "disabled" overlay image. Every toggle button plays the click sound, flips
 * its setting and then calls Init so the overlays match the new values.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSetting : MonoBehaviour
{
	public Image _ImgEffectDisable;
	public Image _ImgBgmDisable;

	private void Start ()
	{
	}

	private void Init()
	{
		// Only the value 1 counts as on; 0 or any other stored value shows the overlay.
		if(ManagerGame.instance.GetConfigSound () == 1)
		{
			_ImgEffectDisable.gameObject.SetActive(false);
		}
		else
		{
			_ImgEffectDisable.gameObject.SetActive(true);
		}

		if(ManagerGame.instance.GetConfigBGM () == 1)
		{
			_ImgBgmDisable.gameObject.SetActive(false);
		}
		else
		{
			_ImgBgmDisable.gameObject.SetActive(true);
		}
	}

	public void OnBtnEffectClick()
	{
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		if(ManagerGame.instance.GetConfigSound () == 1)
		{
			// Writing 0 or 1 on every toggle normalizes any other stored value to one of the two.
			ManagerGame.instance.SetConfigSound(0);
		}
		else
		{
			ManagerGame.instance.SetConfigSound(1);
		}
		Init();
	}

	public void OnBtnBgmClick()
	{
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		if(ManagerGame.instance.GetConfigBGM () == 1)
		{
			ManagerGame.instance.SetConfigBGM(0);
		}
		else
		{
			ManagerGame.instance.SetConfigBGM(1);
		}
		Init();
	}

	public void ShowPopup()
	{	
		gameObject.SetActive(true);
		// Overlays are refreshed before ManagerPlay is notified that a popup opened.
		Init();
		ManagerPlay.instance.OnPopupOpenRunAutoPlay();
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	public void OnBtnCloseClick()
	{
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		ClosePopup();
	}
}

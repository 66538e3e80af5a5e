/*
 * Shows the result panel after a boss fight. Init hides both result views and then activates
 * either the clear view or the death view. A clear fills in the localized boss name, gold, bonus
 * ruby, exp and large portrait, all taken from the current boss in ManagerScenePlayNormal.
 * PlayContinue hides the panel and hands control to ManagerPlay. PlayRestart clears the boss-call
 * flag and the boss info before it restarts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupResult : MonoBehaviour
{
	public GameObject _ResultClear;
	public GameObject _ResultDie;

	public Image _PicMonster;

	public Text _TxtMonsterName;
	public Text _TxtGold;
	public Text _TxtRuby;
	public Text _TxtExp;

	public void Init(bool isClear)
	{
		// Both views are hidden first, so a reused popup shows only the view for the current
		// result.
		_ResultClear.SetActive(false);
		_ResultDie.SetActive(false);

		if(isClear)
		{
			_ResultClear.SetActive(true);
			_TxtMonsterName.text = I2.Loc.ScriptLocalization.Get("MONSTER/"+ManagerScenePlayNormal.instance._BossInfo._EnemyNo);
			_TxtGold.text = Utils.GetDisplayCurrency(ManagerScenePlayNormal.instance._BossInfo._EnemyGold);
			_TxtRuby.text = ManagerScenePlayNormal.instance._BossClearBonusRuby.ToString();
			_TxtExp.text = Utils.GetDisplayCurrency(ManagerScenePlayNormal.instance._BossInfo._EnemyExp);
			// The portrait dictionary is keyed by the same _EnemyNo that builds the "MONSTER/"
			// localization key.
			DtoEnemyPic _enemyPic = ManagerPlay.instance._LibEnemy._DicEnemyPic[ManagerScenePlayNormal.instance._BossInfo._EnemyNo];
			_PicMonster.sprite = _enemyPic._SPRITE_BIG;
		}
		else
		{
			_ResultDie.SetActive(true);
		}
	}
	public void ShowPopup(bool isClear)
	{	
		gameObject.SetActive(true);
		Init(isClear);
		System.GC.Collect();
	}
	
	public void PlayContinue()
	{
		gameObject.SetActive(false);
		ManagerPlay.instance.OnPlayContinue();
	}

	public void PlayRestart()
	{
		ManagerPlay.instance._IsBossCall = false;
		ManagerScenePlayNormal.instance._BossInfo = null;
		ManagerScenePlayNormal.instance.GameRestart();
	}

	public void OnBtnHomeClick()
	{
	}

	public void OnBtnAgainClick()
	{
	}
}

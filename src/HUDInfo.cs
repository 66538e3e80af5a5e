/*
 * Holds one unit's health and draws it by shrinking the x scale of a Health child sprite on its
 * HUD object. setHUD must run before bar updates have any visible effect. setHealth sets both
 * maximum and current health, and DamangeProcess then lowers current health and redraws the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDInfo : MonoBehaviour {

	// 플레이어 전투시 보이는 체력스프라이트
	private SpriteRenderer _HealthBar;

	// 플레이어 전투시 보이는 체력 기본 스케일
	private Vector3 _HealthScale;

    public Vector3 _Offset;

    // 플레이어 HUD 객체
    [HideInInspector]
    public GameObject _GoHUD;

    // 플레이어 HUD 객체 OBJ_HUD_FOLLOW 스크립트
    [HideInInspector]
    public HUDFollowObject _GoHudFollow;

    // 보이는 스프라이트의 컬러를 잡음
    private Color _BarColor = Color.red;

    // 체력수치
    [HideInInspector]
    public long _Health = 100;
    private long _MaxHealth = 100;

    // 보이는 스프라이트의 컬러를 설정합니다.
    public void SetColor(Color color) {
		_BarColor = color;
	}

    // HP 또는 에너지 설정
    // param0.health = HP
    public void setHealth(long health) {
		_MaxHealth = health;
		_Health = health;
		UpdateHealthBar();
	}
		
	// 적 A타입 정보 체력 스프라이트 설정
	public void setHUD(GameObject hud) {
		_GoHUD = hud;
		_GoHudFollow = _GoHUD.GetComponent<HUDFollowObject>();

		GameObject healthbar = Utils.getChildGameObject(_GoHUD, "Health");
		if(healthbar != null) {
			_HealthBar = healthbar.GetComponent<SpriteRenderer>();
			// The colour is applied only here, so SetColor must be called before setHUD to take
			// effect.
			_HealthBar.color = _BarColor;
			// The sprite's starting scale is kept as the full-health width.
			_HealthScale = _HealthBar.transform.localScale; 
		}
	}
		
	// 플레이어 체력 물통 처리
	public void UpdateHealthBar() {
		if(_HealthBar != null) {
			// For example, a full width of 2 with 40 of 100 health gives x 0.8; y and z are forced
			// to 1 whatever the sprite's starting scale.
			_HealthBar.transform.localScale = new Vector3(_HealthScale.x * (100f * ((float)_Health / (float)_MaxHealth)) * 0.01f, 1f, 1f);
        }
	}

	// 데미지 처리 
	// param0.damage = 일반 데미지
	public void DamangeProcess(long damage) {
		// Health is clamped at zero, so 30 health taking 50 damage ends at 0.
		if((_Health - damage) < 0) {
			_Health = 0;
		} else {
			_Health = _Health - damage;
		}

		UpdateHealthBar();
	}
}

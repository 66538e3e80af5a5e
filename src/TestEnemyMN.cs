/*
 * A test target that subtracts damage from _HP and marks itself dead at zero or below.
 */
using UnityEngine;

// 테스트
public class TestEnemyMN : MonoBehaviour
{
    public bool _IsDie;
    public long _HP = 1000;

    public void TakeDamage(long damage)
    {
        if (_IsDie) return;

        _HP -= damage;
        if (_HP <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        _IsDie = true;
    }
}

/*
 * The enemy action interface: marks an enemy behaviour driven through EnemyBase's shared state
 * (EnemyChildHumanoidNormal).
 */
public interface IEnemyAcNormal
{
}

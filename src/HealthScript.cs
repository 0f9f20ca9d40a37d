/*
 * Tracks hit points and destroys its object at zero or below. Triggers it touches deal damage when
 * they come from ShotScript and SwordScript objects on the opposing side.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour
{
    public int hp = 1;
    
    public bool isEnemy = true;
    public void Damage(int damageCount)
    {
        hp -= damageCount;

        if (hp <= 0)
            Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        ShotScript shot = otherCollider.gameObject.GetComponent<ShotScript>();
        SwordScript sword = otherCollider.gameObject.GetComponent<SwordScript>();

        if (shot != null)
        {
            // Only the opposing side deals damage: an enemy hit by a player shot (isEnemyShot
            // false) takes damage and the shot is removed. A sword hit leaves the sword in place.
            if (shot.isEnemyShot != isEnemy)
            {
                Damage(shot.damage);
                Destroy(shot.gameObject);
            }
        }

        if (sword != null)
        {
            if (sword.isEnemyHit != isEnemy)
            {
                Damage(sword.damage);
            }
        }
    }
}

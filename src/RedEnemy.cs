/*
 * Fires Rigidbody2D shot prefabs under a cooldown. Update counts shootCooldown down, CanAttack
 * reports when it reaches zero, and Attack only then spawns and launches a shot marked with its
 * side.
 */
using UnityEngine;

public class RedEnemy : MonoBehaviour {

	public Rigidbody2D shotPrefab;

    private float shootCooldown;
    public float shootingRate = 0.25f;

    void Start () {
        shootCooldown = 0f;

	}

    void Update () {
        if (shootCooldown > 0)
        {
            shootCooldown -= Time.deltaTime;
        }
	}

    public void Attack(bool isEnemy)
    {
        if (CanAttack) {
            // Resetting the cooldown here limits the fire rate: with shootingRate 0.25, at most
            // four shots leave per second.
            shootCooldown = shootingRate;

            var shotBody = Instantiate(shotPrefab, transform.position + transform.forward, transform.rotation);

            shotBody.AddRelativeForce(new Vector2(1000, 0));

            ShotScript shot = shotBody.gameObject.GetComponent<ShotScript>();
            if (shot != null) {
                // HealthScript damages a target only when this flag differs from that target's
                // isEnemy.
                shot.isEnemyShot = isEnemy;
            }

            MoveScript move = shotPrefab.gameObject.GetComponent<MoveScript>();
            if (move != null) {
            }


        }
    }

    public bool CanAttack
    {
        get {
            return shootCooldown <= 0f;
        }
    }
}

/*
 * Holds a damage amount and an enemy-hit flag for other scripts.
 */
using UnityEngine;

public class SwordScript : MonoBehaviour
{
    public int damage = 1;
    public bool isEnemyHit = false;
}

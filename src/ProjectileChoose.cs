/*
 * On Start, makes the current player shoot projectiles by handing it this object's Projectile
 * prefab.
 */
using UnityEngine;

public class ProjectileChoose : MonoBehaviour
{
    public GameObject Projectile;

	// Use this for initialization
	void Start ()
	
	{
        PlayerManager._Player.GetComponent<CharacterStats>().doesShootProjectile = true;
        PlayerManager._Player.GetComponent<CharacterStats>().Projectile = Projectile;
        
	
	}
	
	
}

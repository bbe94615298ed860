/*
 * Flies a projectile forward in local space each frame. After AliveTime, or on a non-piercing hit,
 * it spawns DeathParticle and destroys itself. Hits go through the Attacker's CharacterAttack, so
 * Attacker and DamageOfTheProjectile must be set after spawning.
 */
using UnityEngine;
using System.Collections;

public class ProjectileShooter : MonoBehaviour
{
	public float ArrowSpeed = 40f;
	public float AliveTime = 0.25f;
	[HideInInspector]
	public	int DamageOfTheProjectile;
	[HideInInspector]
	public GameObject Attacker;
	public GameObject DeathParticle;
	public bool isPiercing;

	void EndParticle()
	{
		
		if(DeathParticle != null)
		{
			Instantiate(DeathParticle, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}
	
	IEnumerator DeathTimer()
	{
		yield return new WaitForSeconds(AliveTime);
		EndParticle();
	}


	/// <summary>
	/// Player shots hit Enemy-tagged colliders, skipping dead ones but still damaging colliders
	/// without a CharacterSystem. Enemy shots need a living Player.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(!Attacker.GetComponent<CharacterStats>().isEnemy)
		{
			if(col.tag == "Enemy")
			{
				if(col.GetComponent<CharacterSystem>())
				{
					if(!col.GetComponent<CharacterSystem>().IsDead)
					{ 
						Attacker.GetComponent<CharacterAttack>().DoDamageNormal(col.gameObject, DamageOfTheProjectile);
						if(!isPiercing)
						{
							EndParticle();
						}
					}
				}
				else
				{
					Attacker.GetComponent<CharacterAttack>().DoDamageNormal(col.gameObject, DamageOfTheProjectile);
					if(!isPiercing)
					{
					EndParticle();
					}
				}
			}
		}
		else
		{
			
			if(col.tag == "Player" && col.GetComponent<CharacterSystem>() && !col.GetComponent<CharacterSystem>().IsDead)
			{
				Attacker.GetComponent<CharacterAttack>().DoDamageNormal(col.gameObject, DamageOfTheProjectile);
				if(!isPiercing)
				{
				EndParticle();
				}
			}
		}
	}
	
	void Start ()
	{
		StartCoroutine(DeathTimer());
	}
	
	void Update ()
	{
		// At the default speed of 40 and 60 frames per second, this moves about 0.67 units a
		// frame.
		transform.Translate(Vector3.forward* (ArrowSpeed  * Time.deltaTime));	
	}
}

/*
 * Base for damage handling: virtual ApplayDamage returns zero and AddParticle does nothing.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public virtual int ApplayDamage(int damage, GameObject attacker)
	{
		int DamageTaken = 0;
		
		
		return DamageTaken;
	}
	
	public virtual void AddParticle(Vector3 pos)
	{
		
	}
}

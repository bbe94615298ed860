using UnityEngine;
using System.Collections;

/// <summary>
/// A pool left by a charge attack's summon: every DamageInterval seconds it deals Damage to each
/// player standing in it, credited to the Attacker, and it removes itself after LifeTime seconds.
/// </summary>
public class LavaDamage : MonoBehaviour
{
	public int Damage = 5;
	public float DamageInterval = 1f;
	public float LifeTime = 5f;
	[HideInInspector]
	public GameObject Attacker;

	ArrayList PlayersInside = new ArrayList();
	float nextDamageTime;

	void Start()
	{
		Destroy(gameObject, LifeTime);
	}

	void Update()
	{
		// The first tick lands as soon as someone stands in the pool, then one every interval.
		if (PlayersInside.Count == 0 || Time.time < nextDamageTime || !Attacker)
			return;
		nextDamageTime = Time.time + DamageInterval;
		foreach (GameObject player in PlayersInside.ToArray())
		{
			if (player)
				Attacker.GetComponent<CharacterAttack>().DoDamageNormal(player, Damage);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && !PlayersInside.Contains(col.gameObject))
			PlayersInside.Add(col.gameObject);
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
			PlayersInside.Remove(col.gameObject);
	}
}

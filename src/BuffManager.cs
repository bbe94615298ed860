/*
 * Applies timed buffs and debuffs to the character it sits on. Each effect runs as a coroutine
 * that does one of three things: it changes stats or attributes through CharacterStats and reverts
 * them after a delay, it deals damage over time through CharacterStatus, or it toggles the stun
 * and stealth flags. AddBuffEffect and AddDebuffEffect are the entry points, and they store the
 * requested BuffPosition in a shared field that CreateParticle reads to parent each particle under
 * a ParticlePositions anchor. Particles stop emitting when an effect ends and are destroyed two
 * seconds later. Start must have cached charStats before any stat timer runs.
 */
using UnityEngine;
using System.Collections;

public class BuffManager : MonoBehaviour 
{	
	CharacterStats charStats;
	
	/// <summary>
	/// Shared by every running StunEffect and set when a stun starts while Stunned is already true,
	/// so the next stun to end clears this flag instead of Stunned. Example: a 3 s stun starts at
	/// t=0 and a 1 s stun at t=1; the second ends at t=2 and only clears the flag, and the first
	/// ends at t=3 and clears Stunned.
	/// </summary>
	bool isStunnedAgain = false;
	/// <summary>
	/// Same pattern for stealth: a stealth started while already stealthed sets this, so the next
	/// one to expire leaves StealthMode on.
	/// </summary>
	bool isAlreadyStealth = false;
	/// <summary>
	/// Particle of the most recent StealthModeEffect, kept so CancelStealthMode can stop its
	/// emission.
	/// </summary>
	GameObject StealthParticle;
	/// <summary>
	/// Written by AddDebuffEffect and by StunEffect; AddDebuffEffect checks it to decide whether
	/// the debuff icon is shown.
	/// </summary>
	bool sucessfullyAddedBuff = false;
	
	[HideInInspector]
	public bool StealthMode = false;
	
	public enum BuffPosition
	{
		Feet,
		Center,
		Head,
	}
	
	[HideInInspector]
	public struct DebuffInformation
	{
		public WhatIsDebuffedEnum whatIsDebuffedEnum;
		public int StatID;
		public int HowMuch;
		public float HowLong;
		public float HowLongReal;
		public bool isOnEnemy;
		public GameObject ParticleEffect;
		public GameObject ParticleEffect2;
		public BuffPosition debuffPostion;
		public Sprite debuffIcon;
	}

	[HideInInspector]
	public enum WhatIsBuffedEnum
	{
		StatsPoints,
		AttributePoints,
		FrozenArmor,
		Stealth,
	}	
	[HideInInspector]
	public enum WhatIsDebuffedEnum
	{
		StatPoints,
		AttributePoints,
		Bleed,
		StealLife,
		Cold,
		Stun
	}	
	
	void Start()
	{
		charStats = GetComponent<CharacterStats>();
	}
	
	/// <summary>
	/// Last position passed to AddBuffEffect or AddDebuffEffect; CreateParticle reads it at the
	/// moment a particle is made.
	/// </summary>
	BuffPosition buffPosition;
	/// <summary>
	/// Indexed by BuffPosition (Feet 0, Center 1, Head 2), so it needs an entry for every position
	/// an effect with a particle uses.
	/// </summary>
	public GameObject[] ParticlePositions;
	void AddBuffIcon(Sprite BuffIcon, float howLong)
	{		
		if(!charStats.isEnemy)
		{
			PlayerBuffIconSystem._instance.AddIcon(BuffIcon, howLong);
		}
	}
	
	public void AddBuffEffect(WhatIsBuffedEnum whatIsBuffedEnum, int StatID, int HowMuch, float HowLong, GameObject ParticleEffect, BuffPosition buffpos, Sprite BuffIcon = null)
	{
		// Enemies get HowMuch multiplied by difficulty plus one: at difficulty 2 a value of 5
		// becomes 15. For FrozenArmor this also raises the regen tick count and restore amount.
		if(GetComponent<CharacterStats>().isEnemy)
		{
			HowMuch *= (GameSettings._Difficulty + 1);
		}
		buffPosition = buffpos;
		// The icon is requested before the switch, so it is shown for every buff type, including
		// ones the switch ignores.
		AddBuffIcon(BuffIcon,HowLong);
		
		switch(whatIsBuffedEnum)
		{
			case WhatIsBuffedEnum.AttributePoints:			
				StartCoroutine(IncreaseAttributeTimer(StatID,HowMuch,HowLong, ParticleEffect));
				break;
			case WhatIsBuffedEnum.StatsPoints:				
				StartCoroutine(IncreaseStatTimer(StatID,HowMuch,HowLong, ParticleEffect));
				break;
			case WhatIsBuffedEnum.FrozenArmor:			
				StartCoroutine(FrozenArmorEffect(HowLong, HowMuch, ParticleEffect));
				// FrozenArmor runs two coroutines. One is the stat raise with its particle. The
				// other is a regen with no particle, whose per-pass restore is derived from
				// SkillPower * HowMuch / 7.
				StartCoroutine(RefreshRegenEffect(HowMuch, HowLong, (GetComponent<CharacterStats>().SkillPower * HowMuch / 7f) ,null));
				break;
			case WhatIsBuffedEnum.Stealth:
				StartCoroutine(StealthModeEffect(HowLong, ParticleEffect));
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Halves a non-enemy's walking speed for the duration and restores HP and MP in passes. The
	/// loop runs ceil(howManyTicks / 3.5) times, and each pass waits three intervals of howlong /
	/// howManyTicks: 7 ticks over 14 s gives 2 passes of 6 s each. Each pass restores
	/// (int)(howMuchRestored / 10), so a value of 10 gives 1 HP and 1 MP per pass. Zero ticks skips
	/// the loop.
	/// </summary>
	public IEnumerator RefreshRegenEffect(float howManyTicks, float howlong, float howMuchRestored, GameObject ParticleEffect)
	{
		GameObject particle = CreateParticle(ParticleEffect);
		if(!GetComponent<CharacterStats>().isEnemy)
		{
			GetComponent<CharacterMotor>().CharacterWalkingSpeed = GetComponent<CharacterMotor>().DefaultCharacterWalkingSpeed / 2;
		}
		for(int i = 0; i < (howManyTicks/3.5); i++)
		{
			yield return new WaitForSeconds(howlong/howManyTicks);
			yield return new WaitForSeconds(howlong/howManyTicks);
			GetComponent<CharacterStats>().RestoreHP((int)(howMuchRestored / 10));
			NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer, ((int)(howMuchRestored / 10)).ToString() + "HP" , transform, Color.green, 0.5f);
			yield return new WaitForSeconds(howlong/howManyTicks);
			NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer, ((int)(howMuchRestored / 10)).ToString() + "MP" , transform, Color.blue, 0.5f);
			GetComponent<CharacterStats>().RestoreMP((int)(howMuchRestored / 10));
		}
		if(!GetComponent<CharacterStats>().isEnemy)
		{
			// Resets to DefaultCharacterWalkingSpeed, not to the value the speed had before the
			// halving.
			GetComponent<CharacterMotor>().CharacterWalkingSpeed = GetComponent<CharacterMotor>().DefaultCharacterWalkingSpeed;
		}
		RemoveParticle(particle);
		Destroy(particle, 2f);
	}

	public IEnumerator FrozenArmorEffect(float howLong, int howMuch, GameObject ParticleEffect)
	{
		GameObject particle = CreateParticle(ParticleEffect);
		// Stat 7 is raised for the same duration with no particle of its own; this coroutine owns
		// only the visual.
		StartCoroutine(IncreaseStatTimer(7,howMuch,howLong, null));
		yield return new WaitForSeconds(howLong);
		RemoveParticle(particle);
		Destroy(particle, 2f);
	}
	
	/// <summary>
	/// Debuff entry point. The difficulty scaling applies when this character, the target, is an
	/// enemy. It scales whatever HowMuch means for each type: the tick count for Bleed and Cold,
	/// the percent for StealLife. HowLongReal only sets the icon duration.
	/// </summary>
	public void AddDebuffEffect(WhatIsDebuffedEnum whatIsDebuffedEnum, int StatID, int HowMuch, float HowLong, float HowLongReal, GameObject ParticleEffect, int DamageDeltToEnemy, GameObject Attacker, BuffPosition buffpos, Sprite BuffIcon = null, GameObject ParticleEffect2 = null)		
	{		
		buffPosition = buffpos;
		if(GetComponent<CharacterStats>().isEnemy)
		{
			HowMuch *= (GameSettings._Difficulty + 1);
		}
		// Reset on every call. Every case except Stun sets it directly; Stun sets it only through
		// StunEffect, when the damage is above zero.
		sucessfullyAddedBuff = false;
		switch(whatIsDebuffedEnum)
		{			
			case WhatIsDebuffedEnum.AttributePoints:
				sucessfullyAddedBuff = true;
				StartCoroutine(IncreaseAttributeTimer(StatID,-HowMuch,HowLong, ParticleEffect));				
				break;
			case WhatIsDebuffedEnum.StatPoints:	
				sucessfullyAddedBuff = true;
				StartCoroutine(IncreaseStatTimer(StatID,-HowMuch,HowLong, ParticleEffect));				
				break;
			case WhatIsDebuffedEnum.Bleed:
				sucessfullyAddedBuff = true;
				StartCoroutine(DamageOverTime(Attacker, HowMuch, HowLong, DamageDeltToEnemy, ParticleEffect));				
				break;
			case WhatIsDebuffedEnum.StealLife:
				sucessfullyAddedBuff = true;
				StealLife(HowMuch, DamageDeltToEnemy, Attacker);
				break;
			case WhatIsDebuffedEnum.Cold:
				sucessfullyAddedBuff = true;
				StartCoroutine(ColdEffect(Attacker, HowMuch, HowLong, DamageDeltToEnemy, ParticleEffect, ParticleEffect2));				
				break;
				
			case WhatIsDebuffedEnum.Stun:
				// StartCoroutine runs StunEffect up to its first yield before returning, so the
				// flag is already set when it is checked below.
				StartCoroutine(StunEffect(HowLong, ParticleEffect, DamageDeltToEnemy));
				break;
			default:
				break;
		}
		if(sucessfullyAddedBuff)
		{
			AddBuffIcon(BuffIcon, HowLongReal);
		}
	}

	/// <summary>
	/// Every howOftenAreTicks seconds this deals (int)(DamageTakenPerTick / 2.5) and stuns for half
	/// the interval using ParticleEffect2. A damage of 10 gives 4 per tick, while 2 gives 0, which
	/// also skips the stun because StunEffect requires damage above zero.
	/// </summary>
	public IEnumerator ColdEffect(GameObject Attacker, int TickAmount, float howOftenAreTicks, int DamageTakenPerTick, GameObject ParticleEffect, GameObject ParticleEffect2)
	{
		GameObject particle = CreateParticle(ParticleEffect);
		for(int i = 0; i < TickAmount; i++)
		{
			// Once the character is dead, the remaining iterations no longer wait, so the loop
			// ends in the same frame.
			if(GetComponent<CharacterSystem>().IsDead)
			{
				RemoveParticle(particle);
			}
			else
			{
				yield return new WaitForSeconds(howOftenAreTicks);
				int DamageDeltNow = (int)(DamageTakenPerTick/2.5f);
				// This nested stun creates its particle after the wait, so it uses whatever
				// buffPosition the latest Add call stored.
				StartCoroutine(StunEffect(howOftenAreTicks/2, ParticleEffect2, DamageDeltNow));
				GetComponent<CharacterStatus>().ApplayDamage(DamageDeltNow, Attacker);
			}
		}
		RemoveParticle(particle);
		Destroy(particle, 2f);
	}
	
	/// <summary>
	/// Ends stealth at once and clears the nesting flag; the running StealthModeEffect still
	/// finishes its wait and removes its particle.
	/// </summary>
	public void CancelStealthMode()
	{
		if(StealthMode)
		{
			StealthMode = false;
			isAlreadyStealth = false;			
			RemoveParticle(StealthParticle);
		}
	}
	
	public IEnumerator StealthModeEffect(float howLong, GameObject ParticleEffect)
	{
		GameObject particle = CreateParticle(ParticleEffect);
		StealthParticle = particle;
		if(StealthMode)
		{
			isAlreadyStealth = true;
		}
		StealthMode = true;
		
		yield return new WaitForSeconds(howLong);
		if(!isAlreadyStealth)
		{
			StealthMode = false;
		}
		else
		{
			isAlreadyStealth = false;
		}
		RemoveParticle(particle);
		Destroy(particle, 2f);
	}
	
	/// <summary>
	/// Does nothing unless DamageDeltToEnemy is above zero. Its synchronous first step sets
	/// sucessfullyAddedBuff, spawns the particle and sets Stunned.
	/// </summary>
	IEnumerator StunEffect(float howLong, GameObject ParticleEffect, int DamageDeltToEnemy)
	{
		if(DamageDeltToEnemy > 0)
		{
			sucessfullyAddedBuff = true;
			GameObject particle = CreateParticle(ParticleEffect);
			if(GetComponent<CharacterSystem>().Stunned)
			{
				isStunnedAgain = true;
			}
			GetComponent<CharacterSystem>().Stunned = true;
			yield return new WaitForSeconds(howLong);		
			RemoveParticle(particle);
			Destroy(particle, 2f);
			if(!isStunnedAgain)
			{
				GetComponent<CharacterSystem>().Stunned = false;
			}
			else
			{
				isStunnedAgain = false;
			}
		}
	}
	
	
	/// <summary>
	/// Deals (int)(DamageTakenPerTick / 2.5) after each of TickAmount waits of howOftenAreTicks
	/// seconds. For example, 5 ticks of 1 s with a damage of 25 deals 10 per tick, 50 over 5 s.
	/// </summary>
	IEnumerator DamageOverTime(GameObject Attacker, int TickAmount, float howOftenAreTicks, int DamageTakenPerTick, GameObject ParticleEffect)
	{	
		GameObject particle = CreateParticle(ParticleEffect);
		for(int i = 0; i < TickAmount; i++)
		{
			if(GetComponent<CharacterSystem>().IsDead)
			{
				RemoveParticle(particle);
			}
			else
			{
				yield return new WaitForSeconds(howOftenAreTicks);				
				GetComponent<CharacterStatus>().ApplayDamage((int)(DamageTakenPerTick/2.5f), Attacker);
			}
		}
		RemoveParticle(particle);
		Destroy(particle, 2f);
	}
	
	/// <summary>
	/// Heals the Attacker, not this character, by howMuch percent of DamageDelt, truncated: 20
	/// percent of 150 gives 30 HP. The green notification appears over the Attacker.
	/// </summary>
	void StealLife(int howMuch, int DamageDelt, GameObject Attacker)
	{
		int HowMuch = (int)(DamageDelt *  (0.01f*howMuch));		
		
		Attacker.GetComponent<CharacterStats>().RestoreHP(HowMuch);
		NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer, HowMuch.ToString() + "HP" , Attacker.transform, Color.green, 0.5f);
	}
	
	/// <summary>
	/// Returns null when no effect is given, and RemoveParticle ignores null. Otherwise it spawns
	/// the prefab tilted -90 degrees on X, parents it to the ParticlePositions anchor for
	/// buffPosition or to OnAttacker, and zeroes its local position so it sits on that anchor.
	/// </summary>
	GameObject CreateParticle(GameObject ParticleEffect, Transform OnAttacker = null)
	{
		if(ParticleEffect == null)
		{
			return null;
		}
		GameObject particle = (GameObject)Instantiate(ParticleEffect, Vector3.zero, Quaternion.Euler(-90,0,0));
		if(OnAttacker == null)
		{
			particle.transform.parent = ParticlePositions[(int)buffPosition].transform;
		}
		else
		{
			particle.transform.parent = OnAttacker;
		}
		particle.transform.localPosition = Vector3.zero;
		return particle;
	}
	
	/// <summary>
	/// Stops emission on the root and its direct children only, so existing particles can fade
	/// before the delayed Destroy. The root and each direct child must have a ParticleSystem.
	/// </summary>
	void RemoveParticle(GameObject _particleEffect)
	{
		if(_particleEffect == null)
		{
			return;
		}
		_particleEffect.GetComponent<ParticleSystem>().enableEmission = false;
		for(int i = 0; i < _particleEffect.transform.childCount; i++)
		{
			_particleEffect.transform.GetChild(i).GetComponent<ParticleSystem>().enableEmission = false;
		}
	}
	
	/// <summary>
	/// Adds HowMuch now and subtracts the same amount after HowLong. Overlapping effects on one
	/// stat therefore stack, and each undoes only its own share; debuffs pass a negative amount.
	/// </summary>
	IEnumerator IncreaseStatTimer(int StatID, int HowMuch, float HowLong, GameObject ParticleEffect)
	{
		GameObject particleCreated = CreateParticle(ParticleEffect);
		charStats.BUFF_StatChange(StatID,HowMuch);
		yield return new WaitForSeconds(HowLong);
		RemoveParticle(particleCreated);
		charStats.BUFF_StatChange(StatID,-HowMuch);
		Destroy(particleCreated, 2f);
	}
	
	/// <summary>
	/// Attribute counterpart of IncreaseStatTimer, with the same apply-then-revert pairing through
	/// BUFF_AttributeChange.
	/// </summary>
	IEnumerator IncreaseAttributeTimer(int AttID, int HowMuch, float HowLong, GameObject ParticleEffect)
	{
		GameObject particleCreated = CreateParticle(ParticleEffect);
		charStats.BUFF_AttributeChange(AttID,HowMuch);
		yield return new WaitForSeconds(HowLong);
		RemoveParticle(particleCreated);
		charStats.BUFF_AttributeChange(AttID,-HowMuch);
		Destroy(particleCreated, 2f);
	}
}

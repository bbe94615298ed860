/*
 * Runs a telegraphed area attack or a self-cast buff for an AI character. ChargingAttack starts
 * doAttack only when no charge is in progress. In area mode, doAttack projects a damage area and
 * configures its collider setup with damage and an optional debuff. It may spawn summons and
 * starts DelayedParticles, then after AttackDelay plays a follow-up sound and removes the area. In
 * buff mode it shows a charging particle, waits CastSpeedOfBuff and applies the buff through
 * BuffManager. Both modes slow the animator to span the wait and check the CharacterSystem stun
 * flag at each stage, so a stun cancels the remaining steps.
 */
using UnityEngine;
using System.Collections;

public class ChargeAttacks : MonoBehaviour {

	/// <summary>
	/// Projector aspect ratio; also the half-range of random summon offsets on x and z, and a
	/// factor in particle stretching.
	/// </summary>
	public float AR=1;
	/// <summary>
	/// Projector orthographic size; also the distance a forward attack is shifted ahead of the
	/// character.
	/// </summary>
	public float OrthoS=1;
	/// <summary>
	/// Seconds between placing the damage area and resolving it; the animator runs at the inverse
	/// of this meanwhile.
	/// </summary>
	public float AttackDelay=4;
	public int MinDamage=10;
	public int MaxDamage=15;
	public AudioClip ChargeAttackSoundBefore;
	public AudioClip ChargeAttackSoundAfter;
	public GameObject DamageArea;
	[HideInInspector]
	public bool debuffFoldOut=true;
	public int AnimationID;
	[HideInInspector]
	public bool buffFoldOut=true;
	[HideInInspector]
	public bool isCharging;
	/// <summary>
	/// Parallel arrays: each index in DamageAreaParticle needs a matching entry in the delay,
	/// destroy-delay, stretching, cone and y-offset arrays.
	/// </summary>
	public GameObject[] DamageAreaParticle;
	public float[] DamageParticleDelays;
	public float[] DamageParticleDestroyDelay;
	public bool[] isParticleStretching;
	public bool[] isParticleCone;
	public float[] yOffsetOnParticles;
	public bool spawnOnTarget=false;
	public bool forwardAttack=false;
	[HideInInspector]
	public bool isAreaDMGDebuff;
	[HideInInspector]
	public bool isSelfCastBuff;
	[HideInInspector]
	public float howLongBuffLastsInSeconds;
	[HideInInspector]
	public int howMuchIsBuffed;
	[HideInInspector]
	public Sprite IconSprite;
	[HideInInspector]
	public BuffManager.BuffPosition buffPosition;
	[HideInInspector]
	public BuffManager.WhatIsDebuffedEnum whatIsDebuffedID;
	[HideInInspector]
	public int StatID; 
	[HideInInspector]
	public GameObject ParticleEffectOnTarget;
	[HideInInspector]
	public GameObject ParticleEffectPerStun;
	[HideInInspector]
	public BuffManager.WhatIsBuffedEnum whatIsBuffedEnmu;	
	[HideInInspector]
	public bool isAreaDamage=true;
	[HideInInspector]
	public float CastSpeedOfBuff;
	[HideInInspector]
	public GameObject ChargingParticle;
	private GameObject PlayerObj;
	/// <summary>
	/// Summon count bounds, truncated to int; integer Random.Range excludes the upper bound, so (2,
	/// 5) yields 2 to 4 summons.
	/// </summary>
	public Vector2 MinMaxSummon;
	public GameObject SummonEnemySpawner;
	/// <summary>
	/// When true, summons appear when the area resolves after AttackDelay instead of when it is
	/// placed.
	/// </summary>
	public bool summonOnDamage;

	void Start()
	{

		PlayerObj=PlayerManager._Player;
	}

	public void ChargingAttack()
	{
		// Prevents overlapping charges; doAttack sets isCharging and clears it only at the end of
		// a charge that finishes without a stun.
		if(!isCharging)
			StartCoroutine(doAttack());
	}
	public IEnumerator DelayedParticles(Vector3 damagePosition,float rotationOfDamage)
	{

		if(!GetComponent<CharacterSystem>().Stunned)
		{
			// Delays accumulate because each wait follows the previous one, so delays 0.5 and 1
			// place the second particle 1.5 seconds after the coroutine starts.
			for(int i=0;i<DamageAreaParticle.Length;i++)
			{
		
				yield return new WaitForSeconds(DamageParticleDelays[i]);
				// A stun skips only this particle; the loop keeps waiting and may still spawn
				// later ones.
				if(!GetComponent<CharacterSystem>().Stunned)
				{
					// Cone particles are tipped 90 degrees on x; every particle shares the damage
					// area's y rotation.
					GameObject createdParticleSystem =Instantiate(DamageAreaParticle[i], damagePosition, Quaternion.Euler(isParticleCone[i]?(90):(0),rotationOfDamage, 0)) as GameObject;
		
					// Raised by this particle's own y offset after instantiation.
					createdParticleSystem.transform.position=new Vector3(damagePosition.x,damagePosition.y+yOffsetOnParticles[i],damagePosition.z);
		
					// Stretching sizes the effect from the projector settings: with OrthoS 1 and
					// AR 2, a cone becomes (2, 2, 0) and a flat effect becomes (4, 0, 2).
					if(isParticleStretching[i])
					{
						if(isParticleCone[i])
						{
							createdParticleSystem.transform.localScale = new Vector3 (OrthoS*AR, OrthoS*AR, 0f);
						}
						else
						{
							createdParticleSystem.transform.localScale = new Vector3 (OrthoS*2*AR,0f,2*OrthoS);
						}
					}
					Destroy(createdParticleSystem,DamageParticleDestroyDelay[i]);
				}
			}

		}

	}

	public IEnumerator doAttack()
	{
		// Nothing happens if the character is already stunned when the coroutine starts.
		if(!GetComponent<CharacterSystem>().Stunned)
		{

			if(isAreaDamage)
			{
				if (GameSettings._Options_SFXEnabled) 
				{
					if(ChargeAttackSoundBefore)
					{
						// Plays on the first AudioSource of this object, replacing the clip it
						// held.
						GetComponents<AudioSource>()[0].clip = ChargeAttackSoundBefore;
						GetComponents<AudioSource>()[0].Play();
					}
				}
				// Integer Random.Range excludes MaxDamage, so 10 and 15 give damage from 10 to 14.
				int Damage = Random.Range(MinDamage, MaxDamage);
				isCharging = true;

				float rotationOfDamage = transform.eulerAngles.y;
				Vector3 damagePosition=Vector3.zero;
				Vector3 damagePositionWithForward=Vector3.zero;

				AICharacterController aiChar = GetComponent<AICharacterController>();
				// Slows the attack animation to span AttackDelay; a delay of 4 seconds gives speed
				// 0.25.
				aiChar.character.animator.speed=1/AttackDelay;

				if(spawnOnTarget)
				{
					damagePosition=PlayerObj.transform.position;
				}
				else
				{
					damagePosition=transform.position;
				}

				if(forwardAttack)
				{
					// Shifts the area OrthoS units along the character's facing; for example,
					// OrthoS 2 while facing +z moves it 2 units forward.
					damagePositionWithForward=new Vector3(damagePosition.x + transform.forward.x * OrthoS, damagePosition.y + transform.forward.y * OrthoS, damagePosition.z + transform.forward.z*OrthoS);
				}
				else
				{
					damagePositionWithForward=damagePosition;
				}

				// Rotated 90 degrees on x so the projector points down, and turned to the
				// character's y rotation.
				GameObject dmgArea = Instantiate(DamageArea, damagePositionWithForward, Quaternion.Euler(90,rotationOfDamage, 0)) as GameObject;
				dmgArea.GetComponent<Projector>().aspectRatio=AR;
				dmgArea.GetComponent<Projector>().orthographicSize=OrthoS;
				// Only one of the two collider setup types is configured, and
				// ProjectorColliderSetup is checked first.
				if(dmgArea.GetComponent<ProjectorColliderSetup>()!=null)
				{
					dmgArea.GetComponent<ProjectorColliderSetup>().characterAttack = GetComponent<CharacterAttack>();
					dmgArea.GetComponent<ProjectorColliderSetup>().Damage=Damage;
					dmgArea.GetComponent<ProjectorColliderSetup>().CreatorOfAreaDamage=gameObject;
			
					if(isAreaDMGDebuff)
					{
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.whatIsDebuffedEnum=whatIsDebuffedID;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.StatID=StatID;	
						// Bleed duration is multiplied by the amount, so 3 seconds and 4 give
						// HowLongReal 12; other debuffs use the plain duration.
						if(whatIsDebuffedID==BuffManager.WhatIsDebuffedEnum.Bleed)
						{
							dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.HowLongReal=howLongBuffLastsInSeconds*howMuchIsBuffed;
						}
						else
						{
							dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.HowLongReal=howLongBuffLastsInSeconds;
						}
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.HowMuch=howMuchIsBuffed;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.HowLong=howLongBuffLastsInSeconds;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.ParticleEffect=ParticleEffectOnTarget;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.ParticleEffect2=ParticleEffectPerStun;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.debuffPostion=buffPosition;
						dmgArea.GetComponent<ProjectorColliderSetup>().debuffInformation.debuffIcon=IconSprite;
						dmgArea.GetComponent<ProjectorColliderSetup>().hasDebuff=true;
					}
					if(forwardAttack)
					{
						dmgArea.GetComponent<ProjectorColliderSetup>().SetUpTheForwardAnimation(damagePositionWithForward);
					}
				}
				else if(dmgArea.GetComponent<ProjectorColliderSetup2>()!=null)
				{
					dmgArea.GetComponent<ProjectorColliderSetup2>().characterAttack = GetComponent<CharacterAttack>();
					dmgArea.GetComponent<ProjectorColliderSetup2>().CreatorOfAreaDamage=gameObject;
					dmgArea.GetComponent<ProjectorColliderSetup2>().Damage = Damage;

					if(isAreaDMGDebuff)
					{
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.whatIsDebuffedEnum=whatIsDebuffedID;
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.StatID=StatID;						
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.HowMuch=howMuchIsBuffed;
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.HowLong=howLongBuffLastsInSeconds;
						if(whatIsDebuffedID==BuffManager.WhatIsDebuffedEnum.Bleed)
						{
							dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.HowLongReal=howLongBuffLastsInSeconds*howMuchIsBuffed;
						}
						else
						{
							dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.HowLongReal=howLongBuffLastsInSeconds;
						}
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.ParticleEffect=ParticleEffectOnTarget;
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.ParticleEffect2=ParticleEffectPerStun;
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.debuffPostion=buffPosition;
						dmgArea.GetComponent<ProjectorColliderSetup2>().debuffInformation.debuffIcon=IconSprite;
						dmgArea.GetComponent<ProjectorColliderSetup2>().hasDebuff=true;

					}
				}

				// Summons at placement when summonOnDamage is off; the enemy counter is raised by
				// the full count before any spawn.
				if(!summonOnDamage && SummonEnemySpawner && !GetComponent<CharacterSystem>().Stunned)
				{
					int AmountOfSummons =Random.Range((int)(MinMaxSummon.x),(int)(MinMaxSummon.y));
					EnemyCounter._instance.AddToTotalEnemies(AmountOfSummons);
		
					for (int i = 0; i <AmountOfSummons; i++)
					{
		
			
						// Each summon lands at a random x and z offset of up to AR from the area
						// centre; a summon carrying LavaDamage is moved back to the centre and
						// credited to this attacker.
						GameObject summonedSummon= (GameObject)Instantiate(SummonEnemySpawner,new Vector3(dmgArea.transform.position.x+Random.Range(-AR,AR),dmgArea.transform.position.y,dmgArea.transform.position.z+Random.Range(-AR,AR)),Quaternion.identity);
						if(summonedSummon.GetComponent<LavaDamage>())
						{
							summonedSummon.GetComponent<LavaDamage>().Attacker=gameObject;
							summonedSummon.transform.position=dmgArea.transform.position;
						}
					}

				}

				// Particles run in their own coroutine, so the AttackDelay wait below does not
				// hold them up.
				StartCoroutine(DelayedParticles(damagePositionWithForward,rotationOfDamage));

				if(!GetComponent<CharacterSystem>().Stunned)
				{
					yield return new WaitForSeconds(AttackDelay);
					if(!GetComponent<CharacterSystem>().Stunned)
					{
						// Restores normal movement animation speed once the charge resolves.
						if(aiChar!=null)
							aiChar.character.animator.speed=GetComponent<CharacterStats>().MovementAnimationSpeed;
		
						// If the area is already gone, the after-sound, late summons, destroy and
						// isCharging reset are all skipped.
						if(dmgArea!=null)
						{
							// Same summoning as at placement, timed for when the area resolves.
							if(summonOnDamage && SummonEnemySpawner && !GetComponent<CharacterSystem>().Stunned)
							{
								int AmountOfSummons =Random.Range((int)(MinMaxSummon.x),(int)(MinMaxSummon.y));
								EnemyCounter._instance.AddToTotalEnemies(AmountOfSummons);
								
								for (int i = 0; i <AmountOfSummons; i++)
								{
									
									
									GameObject summonedSummon= (GameObject)Instantiate(SummonEnemySpawner,new Vector3(dmgArea.transform.position.x+Random.Range(-AR,AR),dmgArea.transform.position.y,dmgArea.transform.position.z+Random.Range(-AR,AR)),Quaternion.identity);
									if(summonedSummon.GetComponent<LavaDamage>())
									{
										summonedSummon.GetComponent<LavaDamage>().Attacker=gameObject;
										summonedSummon.transform.position=dmgArea.transform.position;
									}
								}
								
							}
							if (GameSettings._Options_SFXEnabled) 
							{
								if(ChargeAttackSoundAfter)
								{
									GetComponents<AudioSource>()[0].clip = ChargeAttackSoundAfter;
									GetComponents<AudioSource>()[0].Play();
								}
							}
							Destroy(dmgArea);
							isCharging=false;
						}
					}
				}
			}
			else
			{
				// Buff mode marks charging at once; only a completed cast without a stun clears
				// the flag.
				isCharging = true;
				AICharacterController aiChar = GetComponent<AICharacterController>();
				GameObject chargedParticle=null;
				if(!GetComponent<CharacterSystem>().Stunned)
				{
					if(ChargingParticle)
					{
						chargedParticle=(GameObject)Instantiate(ChargingParticle);
						// Attached to the second BuffManager particle anchor and centred on it.
						chargedParticle.transform.parent=GetComponent<BuffManager>().ParticlePositions[1].transform;
						chargedParticle.transform.localPosition=Vector3.zero;
						chargedParticle.GetComponent<ParticleSystem>().Play();
					}
	
					// Stretches the cast animation over the wait; a CastSpeedOfBuff of 0.5 seconds
					// gives speed 2.
					aiChar.character.animator.speed=1/CastSpeedOfBuff;
				}
				yield return new WaitForSeconds(CastSpeedOfBuff);
				if(!GetComponent<CharacterSystem>().Stunned)
				{
					if(aiChar!=null)
					{
						if(ChargingParticle)
						{
							Destroy(chargedParticle);
						}
						aiChar.character.animator.speed=GetComponent<CharacterStats>().MovementAnimationSpeed;
						
						// The buff goes on this character's own BuffManager, and only after an
						// uninterrupted cast.
						GetComponent<BuffManager>().AddBuffEffect(whatIsBuffedEnmu,StatID,howMuchIsBuffed,howLongBuffLastsInSeconds,ParticleEffectOnTarget,buffPosition,null);
						isCharging=false;
					}
				}
				else
				{
					// A stun during the cast discards the charging particle without applying the
					// buff.
					Destroy(chargedParticle);
				}
			}
		}
	}
}

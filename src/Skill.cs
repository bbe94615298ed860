/*
 * Runs one player skill, which sits as a child of the skill holder and is driven by SkillChooser:
 * SetUpSkill binds it to the player and chooser, then StartSkill checks the gates, spends mana and
 * starts several coroutines that run side by side. These are the cooldown, the animation pulse, an
 * optional lock on movement, an optional area that is spawned, configured and destroyed after the
 * cast time, an optional dash and an optional self buff. The chooser's canUseSkill flag is shared
 * by every skill and the standard attack, so one skill's cooldown blocks them all. Sound plays on
 * the parent's AudioSource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill : MonoBehaviour
{
    /// <summary>
    /// Played on the parent's AudioSource once the cast time elapses, and only when SFX are enabled
    /// in GameSettings.
    /// </summary>
    public AudioClip SpecialAttackSound;
    /// <summary>
    /// A locked skill makes StartSkill do nothing at all, with no mana spent and no notification.
    /// </summary>
    public bool isLocked = false;

    [HideInInspector]
    public bool showDefaultValues = true;
    [HideInInspector]
    public string SkillName;
    [HideInInspector]
    public int SkillLevel;
    /// <summary>
    /// A random float from Min_SkillDamage to Max_SkillDamage is passed to GetSkillDMGMultiplier,
    /// and the result is added to the player's base damage.
    /// </summary>
    [HideInInspector]
    public float Min_SkillDamage;
    [HideInInspector]
    public float Max_SkillDamage;
    /// <summary>
    /// Seconds until canUseSkill is set back to true; the countdown starts at the button press, not
    /// when the cast ends.
    /// </summary>
    [HideInInspector]
    public float CoolDown;
    [HideInInspector]
    public bool ImmobilizePlayer;
    [HideInInspector]
    public float ImmobilizePlayerTime;
    /// <summary>
    /// When set, collision between physics layers 10 and 8 is switched off for the dash and
    /// switched back on afterwards.
    /// </summary>
    [HideInInspector]
    public bool ignoreCollisionWithEnemy;
    [HideInInspector]
    public int SkillLevelIncreaserInPercentage;

    [HideInInspector]
    public Sprite skillIcon;

    /// <summary>
    /// Written to the Animator's SkillID integer after AnimationDelay, then set back to 0 a tenth
    /// of a second later.
    /// </summary>
    [HideInInspector]
    public int AnimationID;
    [HideInInspector]
    public float AnimationDelay;

    /// <summary>
    /// Time from spawning the damage area to destroying it, which is when the damage lands, and the
    /// wait before a delayed buff is applied.
    /// </summary>
    [HideInInspector]
    public float castTimeInSeconds;

    [HideInInspector]
    public int manaCost;
    [HideInInspector]
    public bool showChargingParticle;

    [HideInInspector]
    public bool showSkillAreaDamageInfo = true;
    [HideInInspector]
    public bool isSkillAreaDamage;
    [HideInInspector]
    public GameObject areaDamage_Obj;
    /// <summary>
    /// Used as the projector's aspect ratio and as a width factor when scaling particles for the
    /// rectangular area type.
    /// </summary>
    [HideInInspector]
    public float areaDamage_AR;
    [HideInInspector]
    public float areaDamage_OrthoSize;
    [HideInInspector]
    public GameObject areaDamaage_Particle;
    [HideInInspector]
    public Vector3 areaDamage_particleOffsetPosition;
    /// <summary>
    /// Lifetime of the spawned particle object, counted from the moment it appears.
    /// </summary>
    public float areaDamage_HowLongParticleExists;
    /// <summary>
    /// Entry i delays playing child i of the particle prefab, so the array must not be longer than
    /// that prefab's child count.
    /// </summary>
    public float[] areaDamage_particleDelay;
    public float areaDamage_HowLongTillParticleAppears;
    /// <summary>
    /// Multiplied component by component with the player's forward vector; with an offset of
    /// (2,0,2) and forward (0,0,1), the area centre is 2 units ahead.
    /// </summary>
    [HideInInspector]
    public Vector3 areaDamage_Offset;
    /// <summary>
    /// Marks an area that sits in front of the caster; the particles then move to
    /// forwardDamagePosition and the rectangular area type is told about that point.
    /// </summary>
    [HideInInspector]
    public bool areaDamage_isFront;

    [HideInInspector]
    public bool showMovementInfo = true;
    [HideInInspector]
    public bool isMovingWhileUsingSkill;
    [HideInInspector]
    public float howLongWaitBeforeMove;
    [HideInInspector]
    public int directionOfMovement;
    [HideInInspector]
    public float speedOfMovement;
    [HideInInspector]
    public float howLongMovementLastsInSeconds;

    [HideInInspector]
    public bool showBuffInfo = true;
    /// <summary>
    /// With isDebuffSpell also set, the buff fields become a debuff carried by the area; on its
    /// own, it buffs the player.
    /// </summary>
    [HideInInspector]
    public bool isBuffSpell;

    [HideInInspector]
    public BuffManager.WhatIsBuffedEnum whatIsBuffedID = BuffManager.WhatIsBuffedEnum.AttributePoints;

    /// <summary>
    /// Applies the buff at the press instead of after castTimeInSeconds.
    /// </summary>
    [HideInInspector]
    public bool AddBuffOnButtonPress;

    [HideInInspector]
    public float howLongBuffLastsInSeconds;
    [HideInInspector]
    public int howMuchIsBuffed;

    [HideInInspector]
    public bool isDebuffSpell;
    [HideInInspector]
    public int StatID;
    [HideInInspector]
    public GameObject ParticleEffectOnTarget;
    [HideInInspector]
    public GameObject ParticleEffectPerStun;
    [HideInInspector]
    public BuffManager.WhatIsDebuffedEnum whatIsDebuffedID;
    [HideInInspector]
    public Sprite BuffIcon;
    [HideInInspector]
    public BuffManager.BuffPosition buffPosition;

    /// <summary>
    /// Taken from PlayerManager in SetUpSkill; the coroutines below all expect it to be set.
    /// </summary>
    [HideInInspector]
    public GameObject player;

    SkillChooser skillChooser;
    ParticleSystem ChargingParticle;

    /// <summary>
    /// Must run before StartSkill, since player and skillChooser are unset until then; the player
    /// needs a direct child named ChargingParticle that has a ParticleSystem.
    /// </summary>
    public void SetUpSkill(SkillChooser skillChoose)
    {
        player = PlayerManager._Player;
        ChargingParticle = player.transform.FindChild("ChargingParticle").GetComponent<ParticleSystem>();
        skillChooser = skillChoose;
    }

    /// <summary>
    /// The dash starts only if the player isn't stunned when the wait ends, but the stop and the
    /// collision restore below run either way; the extra 0.05 s lets the dash finish before the
    /// motor is halted.
    /// </summary>
    IEnumerator waitBeforeMove(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (!player.GetComponent<CharacterSystem>().Stunned)
        {
            if (ignoreCollisionWithEnemy)
                Physics.IgnoreLayerCollision(10, 8, true);

            player.GetComponent<PlayerCharacterUI>().EnableMoveForwardWhileAttackingSpecial(directionOfMovement, howLongMovementLastsInSeconds, speedOfMovement);
        }


        yield return new WaitForSeconds(howLongMovementLastsInSeconds + 0.05f);

        player.GetComponent<CharacterMotor>().currentSpeed = 0;
        player.GetComponent<CharacterMotor>().Stop();

        if (ignoreCollisionWithEnemy)
            Physics.IgnoreLayerCollision(10, 8, false);
    }

    /// <summary>
    /// Resetting SkillID a tenth of a second later makes it a short pulse rather than a value that
    /// stays set.
    /// </summary>
    IEnumerator resetAnimation()
    {
        yield return new WaitForSeconds(0.1f);

        player.GetComponent<Animator>().SetInteger("SkillID", 0);
    }

    /// <summary>
    /// Re-opens the chooser's shared gate, so after this every skill and the standard attack can be
    /// used again.
    /// </summary>
    IEnumerator CoolDownCounter(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        skillChooser.canUseSkill = true;
    }

    /// <summary>
    /// Stop is called at once so that motion already under way ends, not only new input.
    /// </summary>
    IEnumerator StopPlayerMovement(float waitTime)
    {
        player.GetComponent<CharacterMotor>().immobolizePlayer = true;
        player.GetComponent<CharacterMotor>().Stop();

        yield return new WaitForSeconds(waitTime);

        player.GetComponent<CharacterMotor>().immobolizePlayer = false;
    }

    /// <summary>
    /// A stun at the moment the delay ends cancels this child's effect, while its siblings may
    /// still play.
    /// </summary>
    IEnumerator PlayDelayedParticleEffect(GameObject Particle_Obj, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        if (!player.GetComponent<CharacterSystem>().Stunned)
            Particle_Obj.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Runs alongside the cast; if the area was already destroyed, for example because the caster
    /// died or was stunned, Unity's null check fails and no particles appear.
    /// </summary>
    IEnumerator ShootParticlesOfAreaDamage(GameObject areaDamage, Vector3 damagePosition, Vector3 forwardDamagePosition, float rotationOfDamage)
    {
        yield return new WaitForSeconds(areaDamage_HowLongTillParticleAppears);

        if (areaDamage != null)
        {
            if (areaDamage.GetComponent<ProjectorColliderSetup2_Player>() != null || areaDamage.GetComponent<ProjectorColliderSetup_Player>() != null)
            {
                GameObject createdParticleSystem = Instantiate(areaDamaage_Particle, new Vector3(damagePosition.x + areaDamage_particleOffsetPosition.x, damagePosition.y + areaDamage_particleOffsetPosition.y, damagePosition.z + areaDamage_particleOffsetPosition.z), Quaternion.Euler(90, rotationOfDamage, 0)) as GameObject;

                if (areaDamage.GetComponent<ProjectorColliderSetup_Player>() != null)
                {
                    createdParticleSystem.transform.rotation = Quaternion.Euler(90, rotationOfDamage, 0);

                    if (areaDamage_isFront)
                        createdParticleSystem.transform.position = forwardDamagePosition;

                    // A projector's orthographic size is half its height, so for the rectangular
                    // type the particle is scaled to the full footprint: size 3 with aspect 2
                    // gives 12 by 6.
                    createdParticleSystem.transform.localScale = new Vector3(areaDamage_OrthoSize * 2 * areaDamage_AR, 2 * areaDamage_OrthoSize, 1f);
                }

                if (areaDamage.GetComponent<ProjectorColliderSetup2_Player>() != null)
                {
                    createdParticleSystem.transform.rotation = Quaternion.Euler(90, rotationOfDamage, 0);
                    // The spinning circular type uses the raw size for both axes, unlike the
                    // doubled sizes of the rectangular type.
                    createdParticleSystem.transform.localScale = new Vector3(areaDamage_OrthoSize, areaDamage_OrthoSize, 1f);
                }

                Destroy(createdParticleSystem, areaDamage_HowLongParticleExists);

                for (int i = 0; i < areaDamage_particleDelay.Length; i++)
                {
                    StartCoroutine(PlayDelayedParticleEffect(createdParticleSystem.transform.GetChild(i).gameObject, areaDamage_particleDelay[i]));
                }
            }
        }
    }

    /// <summary>
    /// The position and rotation are captured once at the press, so the area stays put while the
    /// player moves or turns during the cast.
    /// </summary>
    IEnumerator ChargingAttack()
    {
        Vector3 damagePosition = new Vector3(player.transform.position.x + player.transform.forward.x * areaDamage_Offset.x,
            player.transform.position.y + player.transform.forward.y * areaDamage_Offset.y,
            player.transform.position.z + player.transform.forward.z * areaDamage_Offset.z);

        float rotationOfDamage = player.transform.eulerAngles.y;

        // Pitching the projector 90 degrees on x points it straight down onto the ground, with yaw
        // matching the player.
        GameObject areaDamage = Instantiate(areaDamage_Obj, damagePosition, Quaternion.Euler(90f, rotationOfDamage, 0)) as GameObject;

        // One orthographic size farther along the player's forward from the area centre, which is
        // the front edge when the offset aims forward.
        Vector3 forwardDamagePosition = new Vector3(damagePosition.x + player.transform.forward.x * areaDamage_OrthoSize,
            damagePosition.y + player.transform.forward.y * areaDamage_OrthoSize,
            damagePosition.z + player.transform.forward.z * areaDamage_OrthoSize);

        // These are set before the area's Start runs on a later frame;
        // ProjectorColliderSetup2_Player's Start reads orthographicSize for its collider radius
        // and for the size it grows back to.
        areaDamage.GetComponent<Projector>().aspectRatio = areaDamage_AR;
        areaDamage.GetComponent<Projector>().orthographicSize = areaDamage_OrthoSize;

        if (areaDamage.GetComponent<ProjectorColliderSetup2_Player>() != null)
        {
            // The area cancels itself if this creator dies, is stunned or is removed, and uses it
            // to deal the damage.
            areaDamage.GetComponent<ProjectorColliderSetup2_Player>().CreatorOfAreaDamage = player;

            int _roughDMGgiven = player.GetComponent<CharacterStats>().GetDMG();
            // The sum is cast to int, so a base of 40 plus a multiplier of 12.7 stores 52; the
            // roll happens once, at cast time, not per target.
            areaDamage.GetComponent<ProjectorColliderSetup2_Player>().Damage = (int)(_roughDMGgiven + player.GetComponent<CharacterStats>().GetSkillDMGMultiplier(Random.Range(Min_SkillDamage, Max_SkillDamage)));

            // Only the buff-plus-debuff combination loads debuff data here; a pure buff is handled
            // in StartSkill instead.
            if (isBuffSpell && isDebuffSpell)
            {
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.whatIsDebuffedEnum = whatIsDebuffedID;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.StatID = StatID;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.HowMuch = howMuchIsBuffed;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.HowLong = howLongBuffLastsInSeconds;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.ParticleEffect = ParticleEffectOnTarget;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.ParticleEffect2 = ParticleEffectPerStun;
                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().debuffInformation.debuffPostion = buffPosition;

                areaDamage.GetComponent<ProjectorColliderSetup2_Player>().hasDebuff = true;
            }
        }
        else if (areaDamage.GetComponent<ProjectorColliderSetup_Player>() != null)
        {
            areaDamage.GetComponent<ProjectorColliderSetup_Player>().CreatorOfAreaDamage = player;

            int _roughDMGgiven = player.GetComponent<CharacterStats>().GetDMG();
            areaDamage.GetComponent<ProjectorColliderSetup_Player>().Damage = (int)(_roughDMGgiven + player.GetComponent<CharacterStats>().GetSkillDMGMultiplier(Random.Range(Min_SkillDamage, Max_SkillDamage)));


            if (areaDamage_isFront)
            {
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().SetUpTheForwardAnimation(forwardDamagePosition);
            }

            if (isBuffSpell && isDebuffSpell)
            {
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.whatIsDebuffedEnum = whatIsDebuffedID;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.StatID = StatID;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.HowMuch = howMuchIsBuffed;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.HowLong = howLongBuffLastsInSeconds;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.ParticleEffect = ParticleEffectOnTarget;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.ParticleEffect2 = ParticleEffectPerStun;
                areaDamage.GetComponent<ProjectorColliderSetup_Player>().debuffInformation.debuffPostion = buffPosition;

                areaDamage.GetComponent<ProjectorColliderSetup_Player>().hasDebuff = true;
            }
        }

        StartCoroutine(ShootParticlesOfAreaDamage(areaDamage, damagePosition, forwardDamagePosition, rotationOfDamage));
        // Destroying the area ends the cast; for ProjectorColliderSetup2_Player, its OnDestroy
        // then damages every target still inside.
        yield return new WaitForSeconds(castTimeInSeconds);

        if (GameSettings._Options_SFXEnabled)
        {
            // The skill object must have a parent with an AudioSource, and each cast swaps that
            // source's clip.
            transform.parent.GetComponent<AudioSource>().clip = SpecialAttackSound;
            transform.parent.GetComponent<AudioSource>().Play();
        }

        Destroy(areaDamage);
    }

    /// <summary>
    /// Waits the cast time, then plays the sound and applies the self buff, even if the player was
    /// stunned in the meantime.
    /// </summary>
    IEnumerator ChargingBuff()
    {
        yield return new WaitForSeconds(castTimeInSeconds);

        if (GameSettings._Options_SFXEnabled)
        {
            transform.parent.GetComponent<AudioSource>().clip = SpecialAttackSound;
            transform.parent.GetComponent<AudioSource>().Play();
        }

        player.GetComponent<BuffManager>().AddBuffEffect(whatIsBuffedID, StatID, howMuchIsBuffed, howLongBuffLastsInSeconds, ParticleEffectOnTarget, buffPosition, BuffIcon);
    }

    /// <summary>
    /// The charging particle plays only during AnimationDelay; a stun at the end sends 0 instead of
    /// AnimationID, so no skill animation starts.
    /// </summary>
    IEnumerator StartAnimationDelay()
    {
        if (showChargingParticle)
        {
            ChargingParticle.Play();
        }

        yield return new WaitForSeconds(AnimationDelay);

        if (showChargingParticle)
        {
            ChargingParticle.Stop();
        }

        if (!player.GetComponent<CharacterSystem>().Stunned)
            player.GetComponent<Animator>().SetInteger("SkillID", AnimationID);
        else
            player.GetComponent<Animator>().SetInteger("SkillID", 0);

        StartCoroutine(resetAnimation());
    }

    /// <summary>
    /// Gates are checked in order: shared cooldown, lock, death, stun, then mana; failing mana
    /// shows the "Need Mana" notice and leaves canUseSkill unchanged.
    /// </summary>
    public void StartSkill()
    {
        if (skillChooser.canUseSkill && !isLocked && !player.GetComponent<CharacterSystem>().IsDead && !player.GetComponent<CharacterSystem>().Stunned)
        {
            if (player.GetComponent<CharacterStats>().ReduceMP(manaCost))
            {
                // Zeroing the animator speed and the motor's currentSpeed halts running before the
                // skill animation starts.
                player.GetComponent<Animator>().SetFloat("Speed", 0);

                player.GetComponent<CharacterMotor>().currentSpeed = 0;

                // This closes the shared gate, which blocks every other skill and the standard
                // attack until CoolDownCounter re-opens it.
                skillChooser.canUseSkill = false;

                if (ImmobilizePlayer)
                {
                    StartCoroutine(StopPlayerMovement(ImmobilizePlayerTime));
                }

                // None of these coroutines waits for another: with a delay of 0.3, a cast of 1 and
                // a cooldown of 2, the animation starts at 0.3, resets at 0.4, damage lands at 1
                // and the gate re-opens at 2.
                StartCoroutine(CoolDownCounter(CoolDown));
                StartCoroutine(StartAnimationDelay());

                if (isSkillAreaDamage)
                {
                    StartCoroutine(ChargingAttack());
                }

                if (isMovingWhileUsingSkill)
                {
                    StartCoroutine(waitBeforeMove(howLongWaitBeforeMove));
                }

                // Only the pure buff path is handled here; the debuff path rides on the area set
                // up in ChargingAttack.
                if (isBuffSpell && !isDebuffSpell)
                {
                    if (!AddBuffOnButtonPress)
                    {
                        StartCoroutine(ChargingBuff());
                    }
                    else
                    {
                        player.GetComponent<BuffManager>().AddBuffEffect(whatIsBuffedID, StatID, howMuchIsBuffed, howLongBuffLastsInSeconds, ParticleEffectOnTarget, buffPosition, BuffIcon);
                    }
                }
            }
            else
            {
                NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer, "Need Mana", PlayerManager._Player.transform, new Color(0.8f, 0, 0), 3.5f);
            }
        }
    }
}

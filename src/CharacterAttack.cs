using UnityEngine;
using System.Collections;

/// <summary>
/// Deals its character's damage to the other side: "Enemy" objects for the hero, "Player" objects
/// for enemies. Dead targets are skipped.
/// </summary>
public class CharacterAttack : MonoBehaviour
{
    // Targets already struck by the current swing, so each is hit at most once per swing.
    ArrayList targetsHit = new ArrayList();
    // The roll a ranged attack keeps for the projectile it launches.
    int projectileDamage;

    public void StartDamage()
    {
        targetsHit.Clear();
    }

    /// <summary>
    /// Rolls the damage once. A ranged attack only keeps it for launchProjectile; otherwise every
    /// living target within PrimaryWeaponDistance in front of the character takes it.
    /// </summary>
    public void DoDamage(bool isSkill, int attackID, int bonusDamage, bool isRanged)
    {
        CharacterStats stats = GetComponent<CharacterStats>();
        int damage = stats.GetDMG() + bonusDamage;
        if (isRanged)
        {
            projectileDamage = damage;
            return;
        }

        foreach (GameObject target in GameObject.FindGameObjectsWithTag(stats.isEnemy ? "Player" : "Enemy"))
        {
            Vector3 toTarget = target.transform.position - transform.position;
            toTarget.y = 0f;
            if (targetsHit.Contains(target) || IsDead(target) || toTarget.magnitude > stats.PrimaryWeaponDistance || Vector3.Dot(toTarget, transform.forward) < 0f)
                continue;
            targetsHit.Add(target);
            DoDamageNormal(target, damage);
        }
    }

    public void DoAttack(bool isSkill, int attackID)
    {
        DoDamage(isSkill, attackID, 0, false);
    }

    /// <summary>
    /// Fires CharacterStats.Projectile from the character along its facing; the projectile deals
    /// the roll kept by DoDamage when it hits.
    /// </summary>
    public void launchProjectile(int attackID)
    {
        GameObject projectile = Instantiate(GetComponent<CharacterStats>().Projectile, transform.position, transform.rotation) as GameObject;
        ProjectileShooter shooter = projectile.GetComponent<ProjectileShooter>();
        shooter.Attacker = gameObject;
        shooter.DamageOfTheProjectile = projectileDamage;
    }

    public void DoDamageNormal(GameObject target, int damage)
    {
        target.GetComponent<DamageManager>().ApplayDamage(damage, gameObject);
    }

    public void DoDamageArea(ArrayList targets, int damage)
    {
        DamageArea(targets, damage, false, new BuffManager.DebuffInformation());
    }

    public void DoDamageArea(ArrayList targets, int damage, BuffManager.DebuffInformation debuff)
    {
        DamageArea(targets, damage, true, debuff);
    }

    /// <summary>
    /// The list may hold objects destroyed since they entered the area; those and the dead are
    /// skipped. A debuff gets the damage actually dealt (a stun needs it above 0, steal life heals a
    /// share of it).
    /// </summary>
    void DamageArea(ArrayList targets, int damage, bool hasDebuff, BuffManager.DebuffInformation d)
    {
        foreach (GameObject target in targets)
        {
            if (target == null || IsDead(target))
                continue;
            int dealt = target.GetComponent<DamageManager>().ApplayDamage(damage, gameObject);
            if (hasDebuff)
                target.GetComponent<BuffManager>().AddDebuffEffect(d.whatIsDebuffedEnum, d.StatID, d.HowMuch, d.HowLong, d.HowLongReal, d.ParticleEffect, dealt, gameObject, d.debuffPostion, d.debuffIcon, d.ParticleEffect2);
        }
    }

    static bool IsDead(GameObject target)
    {
        CharacterSystem character = target.GetComponent<CharacterSystem>();
        return character != null && character.IsDead;
    }
}

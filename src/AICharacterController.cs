using UnityEngine;

/// <summary>
/// Enemy brain: chases the hero while the hero is within DistanceFromSpawn of the spawn point,
/// attacks in reach once every AttackWaitTurnSpeed seconds, and walks home otherwise.
/// </summary>
public class AICharacterController : MonoBehaviour
{
    [HideInInspector]
    public CharacterSystem character;
    public float DistanceFromSpawn = 20f;

    CharacterStats stats;
    ChargeAttacks chargeAttacks;
    CharacterController controller;
    Vector3 spawnPoint;
    float nextAttackTime;

    void Awake()
    {
        character = GetComponent<CharacterSystem>();
        stats = GetComponent<CharacterStats>();
        chargeAttacks = GetComponent<ChargeAttacks>();
        controller = GetComponent<CharacterController>();
    }

    void Start()
    {
        spawnPoint = transform.position;
    }

    void Update()
    {
        GameObject hero = PlayerManager._Player;
        if (character.IsDead || character.Stunned || hero == null || hero.GetComponent<CharacterSystem>().IsDead)
            return;
        if (chargeAttacks != null && chargeAttacks.isCharging)
            return;

        if (Vector3.Distance(hero.transform.position, spawnPoint) <= DistanceFromSpawn)
        {
            Vector3 toHero = hero.transform.position - transform.position;
            toHero.y = 0f;
            Face(toHero);
            if (toHero.magnitude > stats.PrimaryWeaponDistance)
                Walk(toHero, toHero.magnitude - stats.PrimaryWeaponDistance);
            else if (Time.time >= nextAttackTime)
            {
                nextAttackTime = Time.time + stats.AttackWaitTurnSpeed;
                AttackHero();
            }
        }
        else
        {
            Vector3 toSpawn = spawnPoint - transform.position;
            toSpawn.y = 0f;
            Face(toSpawn);
            Walk(toSpawn, toSpawn.magnitude);
        }
    }

    void Face(Vector3 direction)
    {
        if (direction.sqrMagnitude > 0.0001f)
            transform.rotation = Quaternion.LookRotation(direction);
    }

    /// <summary>
    /// Steps MovementSpeed units per second along the direction, never further than maxDistance.
    /// </summary>
    void Walk(Vector3 direction, float maxDistance)
    {
        float step = Mathf.Min(stats.MovementSpeed * Time.deltaTime, maxDistance);
        if (step <= 0f)
            return;
        Vector3 move = direction.normalized * step;
        if (controller != null)
            controller.Move(move);
        else
            transform.position += move;
    }

    /// <summary>
    /// A special attack is rolled first (HowOftenIsSpecialAttackInPercentage out of 100) when the
    /// enemy has ChargeAttacks; otherwise a projectile or a melee swing, as the hero's hit frame does.
    /// </summary>
    void AttackHero()
    {
        if (chargeAttacks != null && Random.Range(0, 100) < stats.HowOftenIsSpecialAttackInPercentage)
        {
            chargeAttacks.ChargingAttack();
            return;
        }

        CharacterAttack attack = GetComponent<CharacterAttack>();
        attack.StartDamage();
        if (stats.doesShootProjectile)
        {
            attack.DoDamage(false, 1, 0, true);
            attack.launchProjectile(1);
        }
        else
            attack.DoAttack(false, 1);
    }
}

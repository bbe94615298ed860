using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A spinning circular damage area that grows in, records the enemies inside it, and damages them
/// when it is destroyed.
/// The enemy's area (ProjectorColliderSetup2) is the same with the other side as targets.
/// </summary>
public class ProjectorColliderSetup2_Player : MonoBehaviour
{
    [HideInInspector]
    public GameObject CreatorOfAreaDamage;
    [HideInInspector]
    public int Damage;

    [HideInInspector]
    public BuffManager.DebuffInformation debuffInformation;
    [HideInInspector]
    public bool hasDebuff;

    float OrthoS;
    Projector projector;

    ArrayList ListOfTargetsHit = new ArrayList();

    protected virtual string TargetTag { get { return "Enemy"; } }

    protected virtual CharacterAttack DamageDealer() { return CreatorOfAreaDamage.GetComponent<CharacterAttack>(); }

    void Start()
    {
        CapsuleCollider boxCollider = GetComponent<CapsuleCollider>();

        projector = GetComponent<Projector>();
        // The collider radius uses the full size, captured before the projector is shrunk to 0 so
        // it can grow in.
        boxCollider.radius = projector.orthographicSize;

        OrthoS = projector.orthographicSize;
        projector.orthographicSize = 0.0f;
        // Raises the projector 5 units so it projects down onto the ground.
        transform.position = new Vector3(transform.position.x, transform.position.y + 5f, transform.position.z);
    }

    void Update()
    {
        // Death, removal or a stun of the caster cancels the area, and OnDestroy then skips damage if
        // the caster is stunned or gone.
        if (CreatorOfAreaDamage == null || CreatorOfAreaDamage.GetComponent<CharacterSystem>().IsDead || CreatorOfAreaDamage.GetComponent<CharacterSystem>().Stunned)
        {
            Destroy(gameObject);
        }

        if (projector.orthographicSize != OrthoS)
        {
            // This eases the projector toward its full size. Because Lerp only approaches it, the
            // exact-equality check may keep running.
            projector.orthographicSize = Mathf.Lerp(projector.orthographicSize, OrthoS, 9f * Time.deltaTime);
        }

        // Spins the area at 100 degrees per second.
        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 100f * Time.deltaTime, transform.rotation.eulerAngles.z);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == TargetTag)
        {
            // Each target is recorded once, so duplicates are never damaged twice.
            if (!ListOfTargetsHit.Contains(col.gameObject))
            {
                ListOfTargetsHit.Add(col.gameObject);
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == TargetTag)
        {
            if (!ListOfTargetsHit.Contains(col.gameObject))
            {
                ListOfTargetsHit.Add(col.gameObject);
            }
        }
    }

    /// <summary>
    /// A target that leaves before the end takes no damage.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.tag == TargetTag)
        {
            if (ListOfTargetsHit.Contains(col.gameObject))
            {
                ListOfTargetsHit.Remove(col.gameObject);
            }
        }
    }

    /// <summary>
    /// The damage lands only here, once, on every target still inside the area.
    /// </summary>
    void OnDestroy()
    {
        if (CreatorOfAreaDamage == null || DamageDealer() == null || CreatorOfAreaDamage.GetComponent<CharacterSystem>().Stunned)
            return;

        if (hasDebuff)
        {
            DamageDealer().DoDamageArea(ListOfTargetsHit, Damage, debuffInformation);
        }
        else
        {
            DamageDealer().DoDamageArea(ListOfTargetsHit, Damage);
        }
    }
}

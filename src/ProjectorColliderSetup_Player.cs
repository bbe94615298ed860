using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's rectangular damage area, 2*OrthoS*AR wide by 2*OrthoS deep: it grows in, can slide
/// forward during the cast, records the enemies inside it, and damages them when it is destroyed.
/// The enemy's area (ProjectorColliderSetup) is the same with the other side as targets.
/// </summary>
public class ProjectorColliderSetup_Player : MonoBehaviour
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
    bool isMovingForward;
    Vector3 forwardPosition;

    ArrayList ListOfTargetsHit = new ArrayList();

    protected virtual string TargetTag { get { return "Enemy"; } }

    protected virtual CharacterAttack DamageDealer() { return CreatorOfAreaDamage.GetComponent<CharacterAttack>(); }

    void Start()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();

        projector = GetComponent<Projector>();
        // The area lies rotated 90 on x, so local x is its width and local y its depth on the
        // ground. The full size is captured before the projector is shrunk to 0 so it can grow in.
        boxCollider.size = new Vector3(2f * projector.orthographicSize * projector.aspectRatio, 2f * projector.orthographicSize, boxCollider.size.z);

        OrthoS = projector.orthographicSize;
        projector.orthographicSize = 0.0f;
        // Raises the projector 5 units so it projects down onto the ground.
        transform.position = new Vector3(transform.position.x, transform.position.y + 5f, transform.position.z);
    }

    /// <summary>
    /// During the cast the area slides to forwardPosition, keeping its height.
    /// </summary>
    public void SetUpTheForwardAnimation(Vector3 forwardPosition)
    {
        this.forwardPosition = forwardPosition;
        isMovingForward = true;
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
            projector.orthographicSize = Mathf.Lerp(projector.orthographicSize, OrthoS, 9f * Time.deltaTime);
        }

        if (isMovingForward)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(forwardPosition.x, transform.position.y, forwardPosition.z), 9f * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Each target is recorded once, so duplicates are never damaged twice.
        if (col.tag == TargetTag && !ListOfTargetsHit.Contains(col.gameObject))
            ListOfTargetsHit.Add(col.gameObject);
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == TargetTag && !ListOfTargetsHit.Contains(col.gameObject))
            ListOfTargetsHit.Add(col.gameObject);
    }

    /// <summary>
    /// A target that leaves before the end takes no damage.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.tag == TargetTag)
            ListOfTargetsHit.Remove(col.gameObject);
    }

    /// <summary>
    /// The damage lands only here, once, on every target still inside the area.
    /// </summary>
    void OnDestroy()
    {
        if (CreatorOfAreaDamage == null || DamageDealer() == null || CreatorOfAreaDamage.GetComponent<CharacterSystem>().Stunned)
            return;

        if (hasDebuff)
            DamageDealer().DoDamageArea(ListOfTargetsHit, Damage, debuffInformation);
        else
            DamageDealer().DoDamageArea(ListOfTargetsHit, Damage);
    }
}

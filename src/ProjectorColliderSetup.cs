using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy's rectangular charge area, 2*OrthoS*AR wide by 2*OrthoS deep: it grows in, can slide
/// forward during the cast, records the players inside it, and damages them through
/// characterAttack when it is destroyed.
/// </summary>
public class ProjectorColliderSetup : MonoBehaviour
{
    [HideInInspector]
    public CharacterAttack characterAttack;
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

    ArrayList ListOfPlayersHit = new ArrayList();
    void Start()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();

        projector = GetComponent<Projector>();
        // The area lies rotated 90 on x, so local x is its width and local y its depth on the
        // ground; the full size is captured before the projector shrinks to 0 to grow in.
        boxCollider.size = new Vector3(2f * projector.orthographicSize * projector.aspectRatio, 2f * projector.orthographicSize, boxCollider.size.z);

        OrthoS = projector.orthographicSize;
        projector.orthographicSize = 0.0f;
        // Raises the projector 5 units so it projects down onto the ground.
        transform.position = new Vector3(transform.position.x, transform.position.y + 5f, transform.position.z);
    }

    /// <summary>
    /// The area slides to forwardPosition (on the ground plane, keeping its height) during the cast.
    /// </summary>
    public void SetUpTheForwardAnimation(Vector3 forwardPosition)
    {
        this.forwardPosition = forwardPosition;
        isMovingForward = true;
    }

    void Update()
    {
        // A caster that died, was removed or is stunned cancels the area.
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
            Vector3 target = new Vector3(forwardPosition.x, transform.position.y, forwardPosition.z);
            transform.position = Vector3.Lerp(transform.position, target, 9f * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !ListOfPlayersHit.Contains(col.gameObject))
            ListOfPlayersHit.Add(col.gameObject);
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player" && !ListOfPlayersHit.Contains(col.gameObject))
            ListOfPlayersHit.Add(col.gameObject);
    }

    /// <summary>
    /// A player who leaves before the end takes no damage.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
            ListOfPlayersHit.Remove(col.gameObject);
    }

    /// <summary>
    /// The damage lands only here, once, on every player still inside the area.
    /// </summary>
    void OnDestroy()
    {
        if (CreatorOfAreaDamage == null || characterAttack == null || CreatorOfAreaDamage.GetComponent<CharacterSystem>().Stunned)
            return;

        if (hasDebuff)
            characterAttack.DoDamageArea(ListOfPlayersHit, Damage, debuffInformation);
        else
            characterAttack.DoDamageArea(ListOfPlayersHit, Damage);
    }
}

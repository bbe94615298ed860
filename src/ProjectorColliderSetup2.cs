using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy's spinning circular charge area: it grows in, records the players inside it, and
/// damages them through characterAttack when it is destroyed.
/// </summary>
public class ProjectorColliderSetup2 : MonoBehaviour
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

    ArrayList ListOfPlayersHit = new ArrayList();
    void Start()
    {
        CapsuleCollider capsuleCollider = GetComponent<CapsuleCollider>();

        projector = GetComponent<Projector>();
        // The full size is captured before the projector shrinks to 0 to grow in.
        capsuleCollider.radius = projector.orthographicSize;

        OrthoS = projector.orthographicSize;
        projector.orthographicSize = 0.0f;
        // Raises the projector 5 units so it projects down onto the ground.
        transform.position = new Vector3(transform.position.x, transform.position.y + 5f, transform.position.z);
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

        // Spins the area at 100 degrees per second.
        transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y + 100f * Time.deltaTime, transform.rotation.eulerAngles.z);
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

/*
 * One-shot spawner: on Start it throws Number copies of Item with random impulse and torque,
 * schedules each for removal after LifeTimeItem seconds, and then destroys itself. With no Item it
 * returns early and stays in place.
 */
using UnityEngine;


public class ItemsDroperPack : MonoBehaviour
{
    public GameObject Item;
    public int Number;
    public bool RandomNum;
    public AudioClip Sounds;
    public float Force = 50f;
    public int LifeTimeItem=5;

    void Start()
    {
        if (!Item)
        {
            return;
        }
        if (RandomNum)
        {
            // Integer Random.Range excludes the top value, so a Number of 5 becomes 0 to 4.
            Number = Random.Range(0, Number);
        }
        if (Sounds)
        {
            AudioSource.PlayClipAtPoint(Sounds, transform.position);
        }
        for (int i = 0; i < Number; i++)
        {
            if (Item != null)
            {
                GameObject CreatedItem = (GameObject)Instantiate(Item, gameObject.transform.position + Vector3.up, Random.rotation);
                if (CreatedItem.rigidbody)
                {
                    // Force is truncated to int, so 50 gives x and z impulses from -50 to 49 and a
                    // y impulse from 0 to 49.
                    CreatedItem.rigidbody.AddForce(new Vector3(Random.Range(-(int)(Force), (int)(Force)), Random.Range(0, (int)(Force)), Random.Range(-(int)(Force), (int)(Force))), ForceMode.Impulse);
                    CreatedItem.rigidbody.AddTorque((-transform.forward + Vector3.up) * Random.Range(-(int)(Force), (int)(Force)));
                }
                Destroy(CreatedItem, LifeTimeItem);
            }
        }
        Destroy(gameObject);
    }
}

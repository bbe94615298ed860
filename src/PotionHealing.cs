/*
 * Potion effect that heals a parent with CharacterStats by HPheal, plays its sound whenever it has
 * a parent, and destroys itself after three seconds.
 */
using UnityEngine;

public class PotionHealing : MonoBehaviour
{
    public int HPheal = 10;
    public AudioClip Sounds;
    void Start()
    {
        if (gameObject.transform.parent)
        {
            if(gameObject.transform.parent.gameObject.GetComponent<CharacterStats>())
            {
                gameObject.transform.parent.gameObject.GetComponent<CharacterStats>().RestoreHP(HPheal);
            }
            if (Sounds)
            {
                AudioSource.PlayClipAtPoint(Sounds, transform.position);
            }
        }
        Destroy(gameObject, 3.0f);
    }
}

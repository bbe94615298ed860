/*
 * Component holding weapon data (damage, defend, type, missile, distance, attack speed, slot index
 * and sounds); Start and Update do nothing.
 */
using UnityEngine;


public class ItemInventory : MonoBehaviour
{
    public int Damage;
    public int Defend;
    public WeaponType Type;
    public GameObject Missle;
    public float Distance = 2f;
    public float SpeedAttack = 1f;
    public int ItemEmbedSlotIndex;
    public AudioClip[] SoundHit;
    public AudioClip[] SoundLaunch;
    public bool PrimaryWeapon;
    void Start()
    {
    }

    void Update()
    {
    }
}

/*
 * Component storing an Item GameObject and an Active flag, with no behaviour.
 */
using UnityEngine;


public class ItemEmbedSlot : MonoBehaviour
{
    public GameObject Item;    
    public bool Active;
}

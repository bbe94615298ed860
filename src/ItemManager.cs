/*
 * Holds the array of ItemCollector definitions; Start and Awake are empty.
 */
using UnityEngine;


public class ItemManager : MonoBehaviour
{
    public ItemCollector[] Items;


    void Start()
    {

    }
    void Awake()
    {
    }
}

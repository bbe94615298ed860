/*
 * Serializable item record: name, icon, description, price, ItemType and two prefab references.
 */
using UnityEngine;

[System.Serializable]
public class ItemCollector
{
    public string Name = "Item Name";
    public Texture2D Icon;
    public string Description = "Description";
    public int Price;
    public ItemType ItemType;    
    public GameObject ItemPrefab;
    public GameObject ItemPrefabDrop;      
}

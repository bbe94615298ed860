/*
 * Holds an Inspector-filled list of every equipable item prefab.
 */
using UnityEngine;
using System.Collections.Generic ;

public class InventoryList : MonoBehaviour 
{
	public List<GameObject> ListOfAllEquipableItems ; // All Equipable Items
}

/*
 * Fills a page of ten inventory slots from the player's InventorySystem list. Each slot shows the
 * item's icon, a border coloured by rarity and a tick-or-cross sprite for whether the player can
 * use the item. Slots past the end of the list are blanked. The other public methods look up an
 * item by its list index. Start must run before any call, because it caches the InventorySystem
 * from PlayerManager._Player.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryUIManager : MonoBehaviour 
{
    public GameObject InventoryHolder;
    private InventorySystem inventorySystem;
    public Sprite[] TickAndXImages;

    /// <summary>
    /// Indexed by casting EquipmentStats.TypeOfEquipment to int, so the array needs an entry for
    /// each value of that enum; entry 0 has zero alpha and draws no border.
    /// </summary>
    Color[] rarityColors = new Color[]{ new Color(1f, 1f, 1f, 0f), //clear
        new Color(0.1176f, 0.9921f, 0.5529f, 1f), //Green - Rare
        new Color(0.1176f, 0.4549f, 0.9921f, 1f), //Blue - Magical
        new Color(0.7568f, 0.1176f, 0.9921f, 1f), //Purple - Epic
        new Color(0.9921f, 0.7019f, 0.11764f, 1f),//Gold - Legendary
    };
	// Use this for initialization
	void Start () 
    {
        inventorySystem = PlayerManager._Player.GetComponent<InventorySystem>();
	}

    public bool IsEquipmentTypeAWeapon(int ItemID)
    {
        if(inventorySystem.GetInventoryList()[ItemID].GetComponent<WeaponStats>())
        {
            return true;
        }
        return false;
    }

    public GameObject GetEquipmentObject(int ItemID)
    {
        return (inventorySystem.GetInventoryList()[ItemID].gameObject);
    }

    public Object GetEquipmentStats(int ItemID)
    {
        // Returns the WeaponStats when present, otherwise whatever GetComponent<ArmorStats2>
        // yields, so callers receive a plain Object and must check its type.
        if (inventorySystem.GetInventoryList()[ItemID].GetComponent<WeaponStats>())
        {
            return inventorySystem.GetInventoryList()[ItemID].GetComponent<WeaponStats>();
        }
        else
        {
            return inventorySystem.GetInventoryList()[ItemID].GetComponent<ArmorStats2>();
        }
    }

    public void UpdateInventoryList(int currentbag)
    {
        // Bags are numbered from 1: bag 2 gives field 10, so the slots show list entries 10 to 19;
        // bag 0 would start at -10, so currentbag must be at least 1.
        int field = 10 * currentbag;

        field -= 10;

        // Slots start at child index 1, so child 0 of InventoryHolder is not a slot; inside each
        // slot, children 0 and 1 take the rarity colour, child 2 is the icon and child 3 is the
        // usability mark.
        for(int i = 1; i <= 10; i++)
        {
            if (field < inventorySystem.GetInventoryList().Count)
            {
                //Add image on first layer to icon spite
                EquipmentStats tempEquipStats = inventorySystem.GetInventoryList()[field].GetComponent<EquipmentStats>();
                
                (InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>()).sprite = tempEquipStats.IconUISprite;

                Color tempc = InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>().color;
                tempc = new Color(tempc.r, tempc.g, tempc.b, 1f);
                InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>().color = tempc;

                //Change the coloring of border based on the raidty Item

                EquipmentStats.TypeOfEquipment rarity = tempEquipStats.currentTypeOfEquipment;

                InventoryHolder.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = rarityColors[(int)tempEquipStats.currentTypeOfEquipment];
                InventoryHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = rarityColors[(int)tempEquipStats.currentTypeOfEquipment];

                // Only Legendary borders pulse; every other rarity stops any pulse left over from
                // an item shown earlier in the same slot.
                if (rarity == EquipmentStats.TypeOfEquipment.Legendary)
                {
                    InventoryHolder.transform.GetChild(i).GetChild(1).GetComponent<pulsetween>().StartPulse();
                }
                else
                {
                    InventoryHolder.transform.GetChild(i).GetChild(1).GetComponent<pulsetween>().StopPulse();
                }


                InventoryHolder.transform.GetChild(i).GetChild(3).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

                // Index into TickAndXImages: 0 when both the class and level requirements are met,
                // 1 if either fails; for example, level 5 against RequiredLevel 8 gives 1 even
                // when the class is right.
                int Tick = 0;

                if (PlayerManager._Player.GetComponent<CharacterStats>().characterClass != tempEquipStats.RequiredCharacterClass)
                {
                    Tick = 1;
                }

                if (PlayerManager._Player.GetComponent<CharacterStats>().Level < tempEquipStats.RequiredLevel)
                {
                    Tick = 1;
                }
                
                InventoryHolder.transform.GetChild(i).GetChild(3).GetComponent<Image>().sprite = TickAndXImages[Tick];
                

            }
            else
            {
                // Empty slots stay active, but their mark, icon and both border images are hidden
                // by zeroing their alpha.
                InventoryHolder.transform.GetChild(i).GetChild(3).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

                InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>().sprite = null;
                Color tempc = InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>().color;
                tempc = new Color(tempc.r, tempc.g, tempc.b,0f);
                InventoryHolder.transform.GetChild(i).GetChild(2).GetComponent<Image>().color = tempc;

                tempc = InventoryHolder.transform.GetChild(i).GetChild(1).GetComponent<Image>().color;
                tempc = new Color(tempc.r, tempc.g, tempc.b, 0f);
                InventoryHolder.transform.GetChild(i).GetChild(1).GetComponent<Image>().color = tempc;

                tempc = InventoryHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().color;
                tempc = new Color(tempc.r, tempc.g, tempc.b, 0f);
                InventoryHolder.transform.GetChild(i).GetChild(0).GetComponent<Image>().color = tempc;
            }
            // field advances for empty slots too, so slot i always maps to list entry
            // 10*(currentbag-1)+i-1.
            field++;
        }
    }

}

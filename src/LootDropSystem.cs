/*
 * Spawns random item drops for the current difficulty. Start picks the item list and its
 * percentage weights for difficulty 0 to 3, fixes the drop position and rotation, and can drop at
 * once; RandomDropNow is public so other code can trigger drops later. Each call rolls how many
 * items to try, whether each try yields nothing, and which item wins by cumulative percentage.
 * DropItem then instantiates the winner, pushes it if it has a rigidbody, and destroys it after a
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class LootDropSystem : MonoBehaviour 
{

	#region variables
    [HideInInspector]
    public int CurrentGameDifficulty;

    /// <summary>
    /// One list per difficulty, 0 to 3, each paired with the PercentageOfPossibleDrop list of the
    /// same number.
    /// </summary>
    [HideInInspector]
    public List<GameObject> PossibleItemDrops1 = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> PossibleItemDrops2 = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> PossibleItemDrops3 = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> PossibleItemDrops4 = new List<GameObject>();

    private List<GameObject> PossibleItemDrops = new List<GameObject>();

    /// <summary>
    /// Weights run parallel to PossibleItemDrops, where entry j is item j's share out of 100. The
    /// last item's weight is never read.
    /// </summary>
    private List<int> PercentageOfPossibleDrop = new List<int>();

    [HideInInspector]
    public List<int> PercentageOfPossibleDrop1 = new List<int>();

    [HideInInspector]
    public List<int> PercentageOfPossibleDrop2 = new List<int>();

    [HideInInspector]
    public List<int> PercentageOfPossibleDrop3 = new List<int>();

    [HideInInspector]
    public List<int> PercentageOfPossibleDrop4 = new List<int>();

    /// <summary>
    /// Per difficulty, x is the minimum and y the maximum number of drop rolls, both inclusive.
    /// </summary>
    [HideInInspector]
    public List<Vector2> NumberOfPossibleDrops = new List<Vector2>();

    /// <summary>
    /// Per difficulty, this is the percent chance (0 to 100) that a single roll yields nothing.
    /// </summary>
    [HideInInspector]
    public List<int> NothingDropChance = new List<int>();

    [HideInInspector]
    public bool DropAtStart = false;
    #endregion variables

    /// <summary>
    /// SetCustomPosition sets this. Otherwise Start and each drop refresh it from this object's
    /// position.
    /// </summary>
    [HideInInspector]
    private Vector3 DropPosition = Vector3.zero;
    [HideInInspector]
    private Vector3 DropRotation = Vector3.zero;
    [HideInInspector]
    public bool isCustomPositionSet = false;

	/// <summary>
	/// Seconds a dropped item exists before it is destroyed, applied only when isDropableItem is
	/// true.
	/// </summary>
	float ItemLifeTimeOnGround = 60.0f;
	
    [HideInInspector]
    public bool showTabLootSystem = true;
    [HideInInspector]
    public bool showTabOthers = true;
    [HideInInspector]
    public bool showSettings = true;
    [HideInInspector]
    public bool isDropableItem = true;

    /// <summary>
    /// Once set, Start and DropItem stop overwriting DropPosition, so every later drop appears at
    /// this fixed point.
    /// </summary>
    public void SetCustomPosition(Vector3 customPosition)
    {
        DropPosition = customPosition;
        isCustomPositionSet = true;
    }

    void Start()
    {
        CurrentGameDifficulty = GameSettings._Difficulty;

        // For any other difficulty value both lists stay empty, so RandomDropNow drops nothing.
        switch (CurrentGameDifficulty)
        {
            case 0: PossibleItemDrops = PossibleItemDrops1; PercentageOfPossibleDrop = PercentageOfPossibleDrop1; break;
            case 1: PossibleItemDrops = PossibleItemDrops2; PercentageOfPossibleDrop = PercentageOfPossibleDrop2; break;
            case 2: PossibleItemDrops = PossibleItemDrops3; PercentageOfPossibleDrop = PercentageOfPossibleDrop3; break;
            case 3: PossibleItemDrops = PossibleItemDrops4; PercentageOfPossibleDrop = PercentageOfPossibleDrop4; break;

            default: break;
        }

        if (isCustomPositionSet == false)
            DropPosition = transform.position;
        // The rotation is captured once here, and DropItem reuses it even if this object turns
        // later.
        DropRotation = transform.eulerAngles;

        //Drop something at start
        if (DropAtStart == true)
            RandomDropNow();
    }
	
	
	
	private void DropItem(int itemID)
	{

        // Slots with an unassigned prefab are skipped, so such a slot can still win a roll and
        // produce nothing.
        if (PossibleItemDrops[itemID])
        {
            if (isCustomPositionSet == false)
                DropPosition = transform.position;
            GameObject ItemDropLootModel = (GameObject)Instantiate(PossibleItemDrops[itemID], DropPosition, Quaternion.Euler(DropRotation));

            // Only droppable items get the random push and spin and a limited lifetime; other
            // items are not given a lifetime here.
            if (isDropableItem == true)
            {
                if (ItemDropLootModel.rigidbody)
                {
                    // The force has random x and z in -1 to 1 and an upward part of 0.3 to 1, all
                    // scaled by 100.
                    ItemDropLootModel.rigidbody.AddForce(new Vector3(Random.Range(-1f, 1f), Random.Range(0.3f, 1f), Random.Range(-1f, 1f)) * 100);
                    ItemDropLootModel.rigidbody.AddTorque(Vector3.up * 100f);
                }

                Destroy(ItemDropLootModel, ItemLifeTimeOnGround);
            }
        }

        
	}
	
	public void RandomDropNow()
	{
        if (PossibleItemDrops.Count > 0)
        {
            // Example: x = 1 and y = 3 give 1, 2 or 3 rolls.
            int DropAmount = Random.Range((int)NumberOfPossibleDrops[CurrentGameDifficulty].x, (int)(NumberOfPossibleDrops[CurrentGameDifficulty].y) + 1);//number of possible drop should add 1

            for (int i = 0; i < DropAmount; i++)
            {
                int doDrop = Random.Range(1, 101);
                // A roll from 1 to 100 drops only above NothingDropChance. For example, 30 gives a
                // 70% chance per roll.
                if (doDrop > NothingDropChance[CurrentGameDifficulty])
                {
                    int percentageRandom = Random.Range(1, 101);
                    int CurrentPercentage = 0;

                    // Walks the items while summing weights. With weights 50 and 30 before a third
                    // item, a roll of 65 fails at 50 and succeeds at 80, so item 1 drops. A roll
                    // of 90 passes both and reaches the last item.
                    for (int j = 0; j < PossibleItemDrops.Count; j++)
                    {
                        // The last item takes every roll the earlier sums did not claim, so with a
                        // single item it always drops.
                        if ((PossibleItemDrops.Count - 1) == j)
                        {
                            if (CurrentPercentage <= percentageRandom)
                            {
                                DropItem(j);
                                break;
                            }
                        }
                        else
                        {
                            CurrentPercentage = CurrentPercentage + PercentageOfPossibleDrop[j];

                            if (CurrentPercentage > percentageRandom)
                            {
                                DropItem(j);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}

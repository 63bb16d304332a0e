using UnityEngine;

public class GameController : MonoBehaviour
{
    public int woodcount;
    public int meatcount;
    // The inventory-full dialog, set in the scene.
    public GameObject inventoryFullDialog;
    private Inventory _inventory;

    // Start is called before the first frame update
    void Start()
    {
        _inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInventory>().inventory.GetComponent<Inventory>();
    }

    // Adds the amounts of the player's Wood and Meat stacks to the counters.
    public void CountTotalitems()
    {
        foreach (Item item in _inventory.ItemsInInventory)
        {
            if (item.itemName == "Wood")
            {
                woodcount += item.itemValue;
            }
            else if (item.itemName == "Meat")
            {
                meatcount += item.itemValue;
            }
        }
    }

    public void ResetAllCounter()
    {
        woodcount = 0;
        meatcount = 0;
    }

    // Takes each amount of the named item out of the inventory. Emptied stacks leave it; the inventory
    // is stored later, by UpdateInventoryUser.
    public void HandleInventoryToCraftThings(string[] itemNames, int[] itemAmounts)
    {
        for (int i = 0; i < itemNames.Length; i++)
        {
            int left = itemAmounts[i];
            for (int j = _inventory.ItemsInInventory.Count - 1; j >= 0 && left > 0; j--)
            {
                Item item = _inventory.ItemsInInventory[j];
                if (item.itemName == itemNames[i])
                {
                    int taken = System.Math.Min(left, item.itemValue);
                    item.itemValue -= taken;
                    left -= taken;
                    if (item.itemValue == 0)
                    {
                        _inventory.ItemsInInventory.RemoveAt(j);
                    }
                }
            }
        }
    }

    public void UpdateInventoryUser()
    {
        _inventory.updateDataBaseStroage();
    }

    public void InventoryFullDialoug()
    {
        inventoryFullDialog.SetActive(true);
    }
}

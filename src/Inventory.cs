using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public int width;
    public int height;
    public List<Item> ItemsInInventory = new List<Item>();
    private ItemDataBaseList itemDatabase;

    // Start is called before the first frame update
    void Start()
    {
        itemDatabase = (ItemDataBaseList)Resources.Load("ItemDatabase");
        // The stored inventory is read back, so a restart keeps it. It is stored as "id:amount;".
        foreach (string stack in PlayerPrefs.GetString("Inventory").Split(';', System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = stack.Split(':');
            addItemToInventory(int.Parse(pair[0]), int.Parse(pair[1]));
        }
    }

    // Adds the amount to the item's stack. False when the item has no stack.
    public bool checkIfItemAllreadyExist(int itemID, int itemValue)
    {
        for (int i = 0; i < ItemsInInventory.Count; i++)
        {
            if (ItemsInInventory[i].itemID == itemID)
            {
                ItemsInInventory[i].itemValue += itemValue;
                return true;
            }
        }
        return false;
    }

    // A new stack, a copy of the item from the database.
    public void addItemToInventory(int itemID, int itemValue)
    {
        Item item = itemDatabase.getItemByID(itemID);
        item.itemValue = itemValue;
        ItemsInInventory.Add(item);
    }

    // Emptied stacks are dropped and the inventory is stored.
    public void updateItemList()
    {
        ItemsInInventory.RemoveAll(item => item.itemValue <= 0);
        updateDataBaseStroage();
    }

    // Stacks of the same item are joined, so that each item keeps one stack.
    public void stackableSettings()
    {
        for (int i = 0; i < ItemsInInventory.Count; i++)
        {
            for (int j = ItemsInInventory.Count - 1; j > i; j--)
            {
                if (ItemsInInventory[j].itemID == ItemsInInventory[i].itemID)
                {
                    ItemsInInventory[i].itemValue += ItemsInInventory[j].itemValue;
                    ItemsInInventory.RemoveAt(j);
                }
            }
        }
    }

    public void updateDataBaseStroage()
    {
        string data = "";
        for (int i = 0; i < ItemsInInventory.Count; i++)
        {
            data += ItemsInInventory[i].itemID + ":" + ItemsInInventory[i].itemValue + ";";
        }
        PlayerPrefs.SetString("Inventory", data);
    }
}

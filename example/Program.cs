// The example start: it does the Unity editor's and engine's part for the game's scripts. It builds the
// scene that the editor would hold, then reads commands from standard input, one a line, and drives
// frames and input with them.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene once, then turns each input line into frames, a move, an item, a message or a
/// printout; the tests call BuildScene and Command directly.
/// </summary>
public static class Program
{
    private static ItemDataBaseList itemDatabase;

    /// <summary>
    /// Runs until the end of input; a failing command, such as one missing an argument, prints its
    /// error and the next line is read.
    /// </summary>
    static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    // The scene as the editor holds it, then its first frame.
    public static void BuildScene()
    {
        itemDatabase = (ItemDataBaseList)Resources.Load("ItemDatabase");

        GameObject inventory = new GameObject("Inventory");
        Inventory items = inventory.AddComponent<Inventory>();
        items.width = 4;
        items.height = 2;
        // GameController's Start finds the player by this tag and reads its inventory link, so
        // both are set before the first frame.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerInventory>().inventory = inventory;
        player.transform.position = new Vector3(10f, 0f, 0f);

        // Show and the tests take the cook button as child 1.
        GameObject pickupButton = new GameObject("PickupButton") { tag = "PickupButton" };
        Child(pickupButton, "Pick up button");
        Child(pickupButton, "Cook button").SetActive(false);

        GameObject notification = new GameObject("ItemCraftNotification");
        // Show and the tests address these by child index: 0 is the shortage message, 4 the
        // cooked-meat one.
        foreach (string message in new[] { "Not enough wood or meat", "Message 1", "Message 2", "Message 3", "Cooked meat added" })
        {
            Child(notification, message).SetActive(false);
        }
        notification.SetActive(false);

        GameObject inventoryFull = new GameObject("InventoryFullDialog");
        inventoryFull.SetActive(false);
        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        controller.inventoryFullDialog = inventoryFull;

        // Two campfires, the second far from the player.
        for (int i = 0; i < 2; i++)
        {
            // Find returns the first match in creation order, so "Campfire" is the one at x=0; the
            // second sits at x=100.
            GameObject campfire = new GameObject(i == 0 ? "Campfire" : "Campfire2");
            campfire.transform.position = new Vector3(100f * i, 0f, 0f);
            GameObject prompt = Child(campfire, "Cook prompt");
            prompt.SetActive(false);
            Child(campfire, "Fire").SetActive(false);
            FireCampHandler fireCamp = campfire.AddComponent<FireCampHandler>();
            fireCamp.cookfill = prompt.AddComponent<Image>();
            // An Image starts with fill 1.
            fireCamp.cookfill.fillAmount = 0f;
            // AddComponent has already run Awake, so these links exist from Start on but not
            // during Awake.
            fireCamp.gamecontrollerprop = controller;
            fireCamp.ItemCraftNotificationdlg = notification;
        }

        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        // The AudioSource goes first, since AddComponent runs Awake at once.
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        // A blank placeholder for each clip.
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            // Only public fields are visited; each clip is named after its field, the name
            // AudioSource prints.
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(soundManager, new AudioClip(field.Name));
            }
        }
        // One frame runs every script's Start before any command.
        Engine.RunFrames(1);
    }

    /// <summary>
    /// SetParent appends, so a child's index is its creation order.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Empty entries are dropped, so a blank line reaches the empty case and does nothing.
    /// </summary>
    public static void Command(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.Length == 0 ? "" : word[0])
        {
            case "":
                break;
            case "frames":
                Engine.RunFrames(int.Parse(word[1]));
                break;
            case "move":
                // Only x is set; the invariant culture parses "3.5" with a dot under any locale.
                GameObject.Find("Player").transform.position = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), 0f, 0f);
                break;
            case "give":
                // The middle words form the item name, the last the amount: "give Cooked Meat 2"
                // gives "Cooked Meat" and 2.
                Give(string.Join(" ", word[1..^1]), int.Parse(word[^1]));
                break;
            case "send":
                GameObject target = GameObject.Find(word[1]);
                if (target == null)
                {
                    Console.WriteLine("Unknown object: " + word[1]);
                    break;
                }
                // Only word[3] is passed, as a string, and Call drops it when the method takes no
                // parameters.
                target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
                break;
            case "background":
                // Scripts get OnApplicationPause(true), the clock jumps by the seconds, then
                // OnApplicationPause(false).
                Engine.Background(float.Parse(word[1], CultureInfo.InvariantCulture));
                break;
            case "reward":
                SoundManager.Instance.androidGGshipin(word[1], rewarded => Console.WriteLine("Reward callback: " + rewarded));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + word[0]);
                break;
        }
    }

    // The player picks up an amount of an item: it joins its stack or takes a new one.
    private static void Give(string itemName, int amount)
    {
        Item item = itemDatabase.getItemByName(itemName);
        if (item == null)
        {
            Console.WriteLine("Unknown item: " + itemName);
            return;
        }
        Inventory inventory = GameObject.Find("Inventory").GetComponent<Inventory>();
        // A new stack is made only when none exists; updateItemList then drops stacks at or below
        // 0 and stores them, so Wood 21 and Meat 2 store "1:21;2:2;".
        if (!inventory.checkIfItemAllreadyExist(item.itemID, amount))
        {
            inventory.addItemToInventory(item.itemID, amount);
        }
        inventory.updateItemList();
    }

    // What the screen would show.
    private static void Show()
    {
        // Only the first campfire is reported; a fill of 0.5 prints as "0.500".
        Transform campfire = GameObject.Find("Campfire").transform;
        GameObject prompt = campfire.GetChild(0).gameObject;
        Console.WriteLine("Cook prompt: " + Shown(prompt) + ", fill " + prompt.GetComponent<Image>().fillAmount.ToString("0.000", CultureInfo.InvariantCulture)
            + "; cook button: " + Shown(GameObject.Find("PickupButton").transform.GetChild(1).gameObject)
            + "; fire: " + Shown(campfire.GetChild(1).gameObject));
        Transform notification = GameObject.Find("ItemCraftNotification").transform;
        for (int i = 0; i < notification.childCount; i++)
        {
            // A message counts only while its parent is active too.
            if (notification.gameObject.activeSelf && notification.GetChild(i).gameObject.activeSelf)
            {
                Console.WriteLine("Dialog: " + notification.GetChild(i).gameObject.name);
            }
        }
        if (GameObject.Find("InventoryFullDialog").activeSelf)
        {
            Console.WriteLine("Dialog: The inventory is full");
        }
        Console.Write("Inventory:");
        foreach (Item item in GameObject.Find("Inventory").GetComponent<Inventory>().ItemsInInventory)
        {
            Console.Write(" " + item.itemName + " x" + item.itemValue + ";");
        }
        Console.WriteLine();
    }

    private static string Shown(GameObject gameObject)
    {
        return gameObject.activeSelf ? "shown" : "hidden";
    }
}

using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    // The GameObject that holds the player's Inventory.
    public GameObject inventory;
}

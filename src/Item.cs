/// <summary>
/// Holds one stack's item data; getCopy gives a shallow memberwise copy.
/// </summary>
[System.Serializable]
public class Item
{
    public string itemName;
    public int itemID;
    // The stack's amount.
    public int itemValue = 1;

    public Item getCopy()
    {
        return (Item)MemberwiseClone();
    }
}

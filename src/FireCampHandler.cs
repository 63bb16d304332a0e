/*
 * Runs a campfire cooking station. Update shows or hides the campfire UI and a shared pickup
 * button by the player's distance. CookedItem spends 10 wood and 1 meat and starts a fill bar.
 * CraftButtonFill advances that bar each frame and saves it under MeatTimer so Start can resume
 * it, then grants item 49 through additem. The static flag and Buttonflag are shared by every
 * campfire, so while one cooks no other can start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FireCampHandler : MonoBehaviour
{
    private float distance;
    public Image cookfill;
    /// <summary>
    /// Static: true means no campfire is cooking. CookedItem and Start clear it, and
    /// CraftButtonFill sets it again when the bar is full.
    /// </summary>
    public static bool flag = true;
    /// <summary>
    /// While false, Update never shows the pickup button and never hides child 0, so the cooking UI
    /// stays visible.
    /// </summary>
    private static bool Buttonflag = true;
    private Inventory _inventory;
    private ItemDataBaseList itemDatabase;
    public GameController gamecontrollerprop;
    private string[] listitem;
    private int[] listitemamount;
    private GameObject _player;
    private GameObject PickupButton;
    // The craft notification dialog, set in the scene.
    public GameObject ItemCraftNotificationdlg;

    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        // Takes the second child of the object tagged PickupButton, so that object needs at least
        // two children.
        PickupButton = GameObject.FindGameObjectWithTag("PickupButton").transform.GetChild(1).gameObject;
        // A saved MeatTimer means cooking was interrupted. The first campfire to start resumes it
        // from the stored fill, and every campfire stays locked until it finishes.
        if (PlayerPrefs.HasKey("MeatTimer") && flag)
        {
            cookfill.fillAmount = PlayerPrefs.GetFloat("MeatTimer");
            StartCoroutine(CraftButtonFill());
            transform.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            transform.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            flag = false;
            Buttonflag = false;
        }
        if (itemDatabase == null)
        {
            //item database
            itemDatabase = (ItemDataBaseList)Resources.Load("ItemDatabase");
        }
        //Inventory setup
        if (_player != null)
        {
            _inventory = _player.GetComponent<PlayerInventory>().inventory.GetComponent<Inventory>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(gameObject.transform.position, _player.transform.position);
        // Within 3 units the UI is shown and between 3 and 4 it is hidden. Beyond 4 nothing
        // changes, so the last state set stays.
        if (distance >= 0f && distance <=3f)
        {
            if (!PickupButton.activeSelf)
            {
                transform.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                if(Buttonflag)
                {
                    PickupButton.SetActive(true);
                }
                 
            }
        }
        else if (distance <= 4f && distance > 3f)
        {
            if (PickupButton.activeSelf)
            {
                if (Buttonflag)
                {
                    transform.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
                PickupButton.SetActive(false);
            }
        }
    }

    public void CookedItem()
    {
        if (flag)
        {
            gamecontrollerprop.CountTotalitems();
            // CountTotalitems refreshes the counts first. For example, 9 wood with 2 meat fails
            // here and shows the notification's first child for two seconds.
            if (gamecontrollerprop.woodcount >= 10 && gamecontrollerprop.meatcount >= 1)
            {
                transform.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                gamecontrollerprop.ResetAllCounter();
                StartCoroutine(CraftButtonFill());
                PickupButton.SetActive(false);
                flag = false;
                Buttonflag = false;
                listitem = new string[2] {
                    "Wood","Meat"
                };
                listitemamount = new int[2] {
                    10,1
                };
                // The arrays pair by index, so 10 Wood and 1 Meat are removed; the save follows a
                // second later through SaveDataAfterDel.
                gamecontrollerprop.HandleInventoryToCraftThings(listitem, listitemamount);
                Invoke("SaveDataAfterDel", 1f);
            }
            else
            {
                ItemCraftNotificationdlg.SetActive(true);
                ItemCraftNotificationdlg.transform.GetChild(0).gameObject.SetActive(true);
                Invoke("ErrorDlg", 2);
                gamecontrollerprop.ResetAllCounter();
            }
        }
    }

    IEnumerator CraftButtonFill()
    {
        // Each run adds 0.001 after the frame ends and starts a new coroutine for the next step. A
        // bar from 0 takes about 1000 frames, roughly 17 seconds at 60 fps.
        yield return new WaitForEndOfFrame();
        cookfill.fillAmount += 0.001f;
        PlayerPrefs.SetFloat("MeatTimer", cookfill.fillAmount);
        // Image clamps fillAmount to 0..1, so the step that would pass 1 stores exactly 1 and this
        // comparison ends the loop.
        if (cookfill.fillAmount != 1f)
        {
            StartCoroutine(CraftButtonFill());
        }
        else
        {
            // Removing the key keeps Start from resuming a finished cook.
            PlayerPrefs.DeleteKey("MeatTimer");
            cookfill.fillAmount = 0f;
            transform.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            flag = true;
            Buttonflag = true;
            Invoke("additem",1f);
        }
    }
    public void additem()
    {
        ItemCraftNotificationdlg.SetActive(true);
        ItemCraftNotificationdlg.transform.GetChild(4).gameObject.SetActive(true);
        Invoke("ErrorDlg", 2);
        // If item 49 is already held, only the stored data is refreshed. Otherwise it gets a new
        // slot while Count is below width times height.
        if (_inventory.checkIfItemAllreadyExist(49,1))
        {
            _inventory.updateDataBaseStroage();
        }
        else
        {
            if (_inventory.ItemsInInventory.Count < _inventory.width * _inventory.height)
            {
                _inventory.addItemToInventory(49, 1);
                _inventory.updateItemList();
                _inventory.stackableSettings();
            }
            else
            {
                FindObjectOfType<GameController>().InventoryFullDialoug();
            }
        }
    }

    private void SaveDataAfterDel()
    {
        gamecontrollerprop.UpdateInventoryUser();
    }

    public void ErrorDlg()
    {
        // Hiding every child means the next notification shows only the child it enables.
        ItemCraftNotificationdlg.SetActive(false);
        for (int i = 0; i < ItemCraftNotificationdlg.transform.childCount; i++)
        {
            ItemCraftNotificationdlg.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}

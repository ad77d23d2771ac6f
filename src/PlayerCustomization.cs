/*
 * Gives the player a starting item on the first level and offers a debug check of the inventory.
 * On level 1 it adds item 1 with an amount of 1200, set to auto-equip. Pressing Space logs whether
 * the configured item is present, found by name or by ID depending on getItemByName. For the ID
 * lookup it also lists every item's name and id.
 */
using UnityEngine;
using Invector.ItemManager;
using System.Collections.Generic;

public class PlayerCustomization : MonoBehaviour
{
    public GameObject[] Meshes;

    public vItemManager inventroyItems;
    public bool getItemByName = false;
    [vHideInInspector("getItemByName", false)]
    public string itemName;
    [vHideInInspector("getItemByName", true)]
    public int itemID;
    // Start is called before the first frame update
    void Start()
    {
        // LevelNo defaults to 1 when no value is saved, so a fresh install also gets the item.
        if (PlayerPrefs.GetInt("LevelNo", 1) == 1)
        {
            ItemReference gun1 = new ItemReference(1);
            gun1.amount = 1200;
            gun1.autoEquip = true;
            inventroyItems.AddItem(gun1, false);
        }
        

    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space)) CheckItem(inventroyItems);
    }

    protected virtual void CheckItem(vItemManager itemManager)
    {
        if (getItemByName)
        {           
            if (itemManager.ContainItem(this.itemName))
                print("Item:" + this.itemName);
        }
        else
        {
            if (itemManager.ContainItem(this.itemID))
            {
                print("Item:" + this.itemID);
                // Items come from inventroyItems, not from the itemManager argument; the two are
                // the same object when the call comes from Update.
                List<vItem> items = inventroyItems.GetItems();
                foreach (var item in items)
                {
                    print(item.name + " : " + item.id); 

                }
            }
        }
    }
    void LoadInventoryItems()
    {
       
    }

}

/*
 * Handles one shop button for a gear pack, bought either with gems or through an in-app purchase.
 * A gem pack checks the Gem balance and deducts price, then rolls a random band for CreateGear's
 * first argument. It stores and shows the new gear and logs a success or fail analytics event. The
 * IAP methods only pass a product id to IapControl and log the attempt. Start sets the price
 * label, and the ShowInfoPack methods open a shared info panel with fixed text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class InventoryInShop : MonoBehaviour
{
    /// <summary>
    /// Cost in gems for the gem packs; the IAP buttons ignore it.
    /// </summary>
    public float price;
    public TextMeshProUGUI tPrice;
    public infoPackInventoryInShop info;
    /// <summary>
    /// Decides which label Start fills: the gem price in tPrice, or the store price text in t.
    /// </summary>
    public bool isIAP;
    public Text t;
    void Start()
    {
        if (!isIAP)
        {
            tPrice.text = price.ToString() + "<sprite=1>";
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }
        }
        else
        {
            // Always asks for the price of the "setdestroyer" product. If that returns null,
            // tPrice stays visible.
            string p = IapControl.Instance.getPrice("setdestroyer");
            if (p != null)
            {
                tPrice.gameObject.SetActive(false);
                t.text = p;
            }
        }
    }
    /// <summary>
    /// Rolls three bands for CreateGear's first argument. 85% give 0–1, 6/7 of the remaining 15%
    /// (about 12.9%) give 2–3, and the last ~2.1% give 4–5. Random.Range with ints excludes the
    /// upper bound, so Range(0, 2) yields 0 or 1, and the second argument is 0–3.
    /// </summary>
    public void BuyFirstPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            // The balance is checked on MenuControl.Gem but deducted from the "gem" PlayerPrefs
            // value.
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase newG = null;
            if (UnityEngine.Random.Range(0, 100) < 85)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(0, 2), UnityEngine.Random.Range(0, 4), 101);
            }
            else
              if (UnityEngine.Random.Range(0, 7) < 6)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(2, 4), UnityEngine.Random.Range(0, 4), 101);
            }
            else
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101);
            }
            AddGearControl.AddGear(newG);
            MenuControl.Instance.showInventory(newG, 1f);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventorysuccess",0);
        }
        else
        {
            // A failed gem check opens popup 2 and logs inventoryfail. The button sound below
            // plays in both cases.
            MenuControl.Instance.outOff.InitGameObj(2);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventoryfail", 0);
        }
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Same odds as the first pack, shifted up one band: 2–3, then 4–5, then 6–7.
    /// </summary>
    public void BuySecondPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase newG = null;
            if (UnityEngine.Random.Range(0, 100) < 85)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(2, 4), UnityEngine.Random.Range(0, 4), 101);
            }
            else
             if (UnityEngine.Random.Range(0, 7) < 6)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101);
            }
            else
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(6, 8), UnityEngine.Random.Range(0, 4), 101);
            }
            AddGearControl.AddGear(newG);
            MenuControl.Instance.showInventory(newG, 1f);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventorysuccess", 0);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventoryfail", 0);
        }
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Bands 4–5, 6–7 and 8–9, with the same 85% / ~12.9% / ~2.1% odds.
    /// </summary>
    public void BuyThirdPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase newG = null;
            if (UnityEngine.Random.Range(0, 100) < 85)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(4, 6), UnityEngine.Random.Range(0, 4), 101);
            }
            else
              if (UnityEngine.Random.Range(0, 7) < 6)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(6, 8), UnityEngine.Random.Range(0, 4), 101);
            }
            else
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(8, 10), UnityEngine.Random.Range(0, 4), 101);
            }
            AddGearControl.AddGear(newG);
            MenuControl.Instance.showInventory(newG, 1f);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventorysuccess", 0);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventoryfail", 0);
        }
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// Different odds: 70% give 5–6, then 5/7 of the remaining 30% (about 21.4%) give 7–8, and
    /// about 8.6% give 9–10.
    /// </summary>
    public void BuyFourPack()
    {
        if (MenuControl.Instance.Gem >= price)
        {
            MenuControl.Instance.Gem = PlayerPrefs.GetFloat("gem") - price;
            GearBase newG = null;
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(5, 7), UnityEngine.Random.Range(0, 4), 101);
            }
            else
             if (UnityEngine.Random.Range(0, 7) < 5)
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(7, 9), UnityEngine.Random.Range(0, 4), 101);
            }
            else
            {
                newG = CreateGearControl.Instance.CreateGear(UnityEngine.Random.Range(9, 11), UnityEngine.Random.Range(0, 4), 101);
            }
            AddGearControl.AddGear(newG);
            MenuControl.Instance.showInventory(newG, 1f);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventorysuccess", 0);
        }
        else
        {
            MenuControl.Instance.outOff.InitGameObj(2);
            GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "inventoryfail", 0);
        }
        AudioControl.Instance.OnButton(0);
    }
    /// <summary>
    /// No gems are checked or spent here. The method only starts the purchase for the product id,
    /// and the analytics event is sent at that point.
    /// </summary>
    public void BuyFivePack()
    {
        IapControl.Instance.BuyProductID("setdestroyer");
        AudioControl.Instance.OnButton(0);

        GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "setdestroyer", 0);
    }
    public void BuyPurplePack()
    {
        IapControl.Instance.BuyProductID("setpurple");
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "setpurple", 0);
    }
    public void BuyGreenack()
    {
        IapControl.Instance.BuyProductID("setgreen");
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "setgreen", 0);
    }
    public void BuyPackack()
    {
        IapControl.Instance.BuyProductID("setblue");
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "setblue", 0);
    }
    #region info
    /// <summary>
    /// The odds in these texts are literal strings, not read from the Buy methods, so any change to
    /// the rolls needs a matching change to the text.
    /// </summary>
    public void ShowInfoPack1()
    {
        info.Init(" * 80% get  items Rare. \n * 20% get items Epic.");
    }
    public void ShowInfoPack2()
    {
        info.Init(" * 50% get  items Rare. \n * 50% get items Epic.");
    }
    public void ShowInfoPack3()
    {
        info.Init(" * 80% get  items Epic. \n * 20% get items Legend.");
    }
    public void ShowInfoPack4()
    {
        info.Init(" * 50% get  items Epic. \n * 50% get items Legend.");
    }
    #endregion
}

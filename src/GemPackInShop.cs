/*
 * Shows one gem pack in the shop and starts its purchase. Start labels the pack with the store
 * price for idPack, or else the price field plus "$", and with its gem count. BuyThis hands idPack
 * to IapControl and logs the tap through GAControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemPackInShop : MonoBehaviour
{
    public Text priceText;
    public Text ValueText;
    public float price;
    public string idPack;
    public float value;
    private void Start()
    {
        // Only a null result from getPrice selects the local fallback price.
        var priceStr = IapControl.Instance.getPrice(idPack);
        if (priceStr != null)
            priceText.text = priceStr;
        else
            priceText.text = GetString(price) + "$";

        ValueText.text = GetString(value) + " Gem";
    }
    public void BuyThis()
    {
        // The event label joins "Gem" with idPack, so each pack logs under its own name.
        IapControl.Instance.BuyProductID(idPack);
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Pay", "Gem" + idPack, 0L);
    }

    /// <summary>
    /// Same K/M/B/T formatting as in GearUIControl: 5000 gives "5000" and 12000 gives "12.0K".
    /// </summary>
    string GetString(float value)
    {
        if (value < 10000)
        {
            return System.Math.Round(value, 2).ToString();
        }
        else if (value < 1000000)
        {
            value /= 1000;
            return value.ToString("F1") + "K";
        }
        else if (value < 1000000000)
        {
            value /= 1000000;
            return value.ToString("F1") + "M";
        }
        else if (value < 1000000000000)
        {
            value /= 1000000000;
            return value.ToString("F1") + "B";
        }
        else
        {
            value /= 1000000000000;
            return value.ToString("F1") + "T";
        }
    }
}

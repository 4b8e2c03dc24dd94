/*
 * Offer panel for the pack at one index into idPack and namePack. Buying or closing destroys it,
 * and Try reuses the index as the try-mode gear choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotPackMenuControl : MonoBehaviour
{
    public string[] idPack;
    public string[] namePack;
    public Text nameText;
    public Text priceText;
    int index;

    public void Init(int _index)
    {
        index = _index;
        nameText.text = namePack[index];
        string p = IapControl.Instance.getPrice(idPack[index]);
        // With no price from IapControl, the price text set in the scene stays as it is.
        if (p != null)
        {
            priceText.text = p;
        }
    }

    public void BuyPack()
    {
        IapControl.Instance.BuyProductID(idPack[index]);
        AudioControl.Instance.OnButton(0);
        GAControl.Instance.CheckEventScreenAction("Hot Sale Action", "Pay", idPack[index], 0);
        Close();
    }

    public void Try()
    {
        MenuControl.indexGeartry = index;
        MenuControl.Instance.Tryopen();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}

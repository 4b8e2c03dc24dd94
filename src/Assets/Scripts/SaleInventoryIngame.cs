/*
 * Sale popup with two views. Init shows a weapon, helmet or armor offer with its store price, and
 * showInventory swaps to a reward view for a received GearBase. Art and names come from
 * CreateGearControl lists, and BuyThis passes the product id chosen by Init to IapControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleInventoryIngame : MonoBehaviour
{
    public static SaleInventoryIngame Instance;
    public GameObject offer;
    public Image img;
    public Text nameText;
    public Text priceText;
    public GameObject reward;
    public Image rewardImg;
    public Text rewardName;
    public Text rewardCount;
    string idProduct;

    private void Awake()
    {
        Instance = this;
    }

    public void Init(int type, int index)
    {
        offer.SetActive(true);
        reward.SetActive(false);
        switch (type)
        {
            case 0:
                // Type 0 to 2 picks the kind: index 2 gives saleweapon3 and list entry 8, since
                // offers use every fourth entry.
                idProduct = "saleweapon" + (index + 1);
                img.sprite = CreateGearControl.Instance.ListImgWeapon[index * 4];
                nameText.text = CreateGearControl.Instance.ListNameWeapon[index * 4];
                break;
            case 1:
                idProduct = "salehelmet" + (index + 1);
                img.sprite = CreateGearControl.Instance.ListImgHelmet[index * 4];
                nameText.text = CreateGearControl.Instance.ListNameHelmet[index * 4];
                break;
            case 2:
                idProduct = "salearmor" + (index + 1);
                img.sprite = CreateGearControl.Instance.ListImgBody[index * 4];
                nameText.text = CreateGearControl.Instance.ListNameBody[index * 4];
                break;
        }
        // A type outside 0 to 2 leaves idProduct from the last call, and a null price keeps the
        // current text.
        string p = IapControl.Instance.getPrice(idProduct);
        if (p != null)
            priceText.text = p;
    }

    public void BuyThis()
    {
        IapControl.Instance.BuyProductID(idProduct);
    }

    public void showInventory(GearBase g, float count)
    {
        offer.SetActive(false);
        reward.SetActive(true);
        // Here indexImage indexes the lists directly, and the count is printed without rounding.
        switch (g.TypeGear)
        {
            case 0:
                rewardImg.sprite = CreateGearControl.Instance.ListImgWeapon[g.indexImage];
                rewardName.text = CreateGearControl.Instance.ListNameWeapon[g.indexImage];
                break;
            case 1:
                rewardImg.sprite = CreateGearControl.Instance.ListImgHelmet[g.indexImage];
                rewardName.text = CreateGearControl.Instance.ListNameHelmet[g.indexImage];
                break;
            case 2:
                rewardImg.sprite = CreateGearControl.Instance.ListImgBody[g.indexImage];
                rewardName.text = CreateGearControl.Instance.ListNameBody[g.indexImage];
                break;
        }
        rewardCount.text = "x" + count;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}

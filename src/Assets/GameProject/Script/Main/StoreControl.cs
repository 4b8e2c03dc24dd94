/*
 * Store screen with tabbed panels. panelList and ButtonList are index-aligned, so OpenPanel(i)
 * shows panel i and moves the Efff highlight onto button i. Showing the screen resets to panel 0
 * and hides the remove-ads offer when the "remove_ads" flag is 1. Each panel switch calls
 * MenuControl.Collect and logs an analytics event by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreControl : MonoBehaviour {
	public GameObject[] panelList;
	public Transform[] ButtonList;

	public Transform Efff;

    public GameObject InfoInShop;

	public static StoreControl Instance;

	public GameObject ImgRed;

	public GameObject removeads;

	public Text textPriceRemoveAds;

	void Awake()
	{
		Instance = this;
	}
	void OnEnable(){
		CloseAll ();
		if (PlayerPrefs.GetInt("remove_ads") == 1)
		{
			removeads.SetActive(false);
		}
		else {
			// The price label is replaced only when IapControl returns a price; otherwise its
			// existing text stays.
			string price = IapControl.Instance.getPrice("remove_ads1");
			if (price != null)
			{
				textPriceRemoveAds.text = price;
			}
		}
		OpenPanel (0);
	}

	void CloseAll(){
		for (int i = 0; i < panelList.Length; i++) {
			if (panelList [i].activeInHierarchy) {
				panelList [i].SetActive (false);
			}
		}
		MenuControl.Instance.Collect ();
		InfoInShop.SetActive(false);
	}

	public void RemoveAds() {
		IapControl.Instance.BuyProductID("remove_ads1");
	}
	/// <summary>
	/// index must be valid for both arrays; indexes without a case below log no event.
	/// </summary>
	public void OpenPanel(int index){
		CloseAll ();
		MenuControl.Instance.Collect ();
		panelList [index].SetActive (true);
		// Reparenting the highlight and zeroing its local position centres it on the tab button.
		Efff.parent = ButtonList [index];
		Efff.localPosition = Vector3.zero;
		AudioControl.Instance.OnButton (0);
		// Opening panel 5 clears its red marker.
		if (index == 5 && ImgRed.activeInHierarchy) {
			ImgRed.SetActive (false);
		}
		switch (index)
		{
			case 0:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Hot");
				break;
			case 1:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Bundle");
				break;
			case 2:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Gem");
				break;
			case 3:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Stamina");
				break;
			case 4:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "PowerUp");
				break;
			case 5:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Gold");
				break;
			case 6:
				GAControl.Instance.CheckEventScreenAction("Store Screen Action", "Select Pack", "Inventory");
				break;
			default:
				break;
		}
	}
}

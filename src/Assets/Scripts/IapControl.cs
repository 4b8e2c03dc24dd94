/*
 * Wraps Unity IAP. InitializePurchasing registers the product catalog, and OnInitialized stores
 * the controller and extension provider in static fields. BuyProductID then starts a purchase, and
 * the store answers through ProcessPurchase, which grants rewards by product id. Rewards go to
 * PlayerPrefs or to the MenuControl, StaminaControl, CreateGearControl, AddGearControl and
 * SaleInventoryIngame singletons, so those must exist when a purchase completes. The store handles
 * are static, so they outlive this component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System;
public class IapControl : MonoBehaviour, IStoreListener {

	public static IapControl Instance;

	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider;  // The store-specific Purchasing subsystems.

	private static Action<bool> purchaseCallback;
		private static Dictionary<string,int> productCounts;

	void Awake()
	{
		Instance=this;
	}


	void Start()
	{
		// Once an earlier initialisation has stored the static controller, a new instance does not
		// rebuild the catalog.
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}

		// Every id sold must be registered here and needs a matching case in ProcessPurchase to
		// grant anything. Only remove_ads and remove_ads1 are NonConsumable; all others can be
		// bought repeatedly.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
				builder.AddProduct ("gempack1", ProductType.Consumable);
				builder.AddProduct ("gempack2", ProductType.Consumable);
				builder.AddProduct ("gempack3", ProductType.Consumable);
				builder.AddProduct ("gempack4", ProductType.Consumable);
				builder.AddProduct ("gempack5", ProductType.Consumable);
				builder.AddProduct ("gempack6", ProductType.Consumable);
				builder.AddProduct ("gempack7", ProductType.Consumable);
				builder.AddProduct ("gempack8", ProductType.Consumable);
				builder.AddProduct ("gempack9", ProductType.Consumable);
				builder.AddProduct ("bundle1", ProductType.Consumable);
				builder.AddProduct ("bundle2", ProductType.Consumable);
				builder.AddProduct ("bundle3", ProductType.Consumable);
				builder.AddProduct ("bundle4", ProductType.Consumable);
				builder.AddProduct ("bundle5", ProductType.Consumable);
				builder.AddProduct ("bundle6", ProductType.Consumable);
				builder.AddProduct ("bundle7", ProductType.Consumable);
				builder.AddProduct ("bundle8", ProductType.Consumable);
				builder.AddProduct ("setdestroyer", ProductType.Consumable);
				builder.AddProduct ("setpurple", ProductType.Consumable);
				builder.AddProduct ("setgreen", ProductType.Consumable);
				builder.AddProduct ("setblue", ProductType.Consumable);
				builder.AddProduct ("remove_ads", ProductType.NonConsumable);
				builder.AddProduct ("vippack1", ProductType.Consumable);
				builder.AddProduct ("vippack2", ProductType.Consumable);
				builder.AddProduct ("vippack3", ProductType.Consumable);
				builder.AddProduct ("setdestroyer1", ProductType.Consumable);
				builder.AddProduct ("setpurple1", ProductType.Consumable);
				builder.AddProduct ("setgreen1", ProductType.Consumable);
				builder.AddProduct ("setblue1", ProductType.Consumable);
				builder.AddProduct ("vippack11", ProductType.Consumable);
				builder.AddProduct ("vippack21", ProductType.Consumable);
				builder.AddProduct ("vippack31", ProductType.Consumable);
				builder.AddProduct ("remove_ads1", ProductType.NonConsumable);

				builder.AddProduct ("saleweapon1", ProductType.Consumable);
				builder.AddProduct ("saleweapon2", ProductType.Consumable);
				builder.AddProduct ("saleweapon3", ProductType.Consumable);
				builder.AddProduct ("salehelmet1", ProductType.Consumable);
				builder.AddProduct ("salehelmet2", ProductType.Consumable);
				builder.AddProduct ("salehelmet3", ProductType.Consumable);
				builder.AddProduct ("salearmor3", ProductType.Consumable);
				builder.AddProduct ("salearmor2", ProductType.Consumable);
				builder.AddProduct ("salearmor1", ProductType.Consumable);
				builder.AddProduct ("gemmenu", ProductType.Consumable);
				// Initialisation is asynchronous, and the store answers later through
				// OnInitialized or OnInitializeFailed.
				UnityPurchasing.Initialize(this, builder);
	}


	private bool IsInitialized()
	{
		// Both handles are set together in OnInitialized, so either being null means the store is
		// not ready yet.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
					// An id that is not in the catalog or not currently for sale is only logged,
					// and the caller gets no result.
					Product product = m_StoreController.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}

		// This runs after either branch above. On the first call it marks FirstIAP and records the
		// stored levelnv as a user property once, whether or not a purchase was started.
		if(!PlayerPrefs.HasKey("FirstIAP"))
		{
			PlayerPrefs.SetInt("FirstIAP",1);
			FireBaseControl.Instance.SetUserProperties("FirstTimeIAP",PlayerPrefs.GetInt("levelnv").ToString());
		}
	}
	public string getPrice(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);
			// Returns the store's localized price text. Null means the store is not initialised
			// yet, so callers must handle it.
			return product.metadata.localizedPriceString;
		}
		return null;
	}


	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Restoring is only attempted on iPhone and macOS players; elsewhere it just logs.
		// Restored transactions come back through ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");
		var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		// These two assignments make IsInitialized true, which enables BuyProductID, getPrice and
		// RestorePurchases.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// The failure is only logged. IsInitialized stays false and nothing retries here.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The player's level is read once and feeds the gold formula used by the gold-granting
		// bundles.
		var lv =PlayerPrefs.GetInt("levelnv");
		float price =0;
		GearBase ge =new GearBase();
		GearBase[] ges;
		// An id with no case falls through, and the purchase is still reported Complete without
		// granting anything.
		switch(args.purchasedProduct.definition.id)
		{
		#region gem store
			case "gempack1":
			// Gem packs add a fixed amount to the value stored under gem and show one reward of
			// type 1 with that amount; for example, gempack1 adds 200.
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+200;
			MenuControl.Instance.ShowNormalItemShop(1,200);
			break;
			case "gempack2":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+350;
			MenuControl.Instance.ShowNormalItemShop(1,350);
			break;
			case "gempack3":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+600;
			MenuControl.Instance.ShowNormalItemShop(1,600);
			break;
			case "gempack4":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+1350;
			MenuControl.Instance.ShowNormalItemShop(1,1350);
			break;
			case "gempack5":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+2000;
			MenuControl.Instance.ShowNormalItemShop(1,2000);
			break;
		case "gempack6":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+500;
			MenuControl.Instance.ShowNormalItemShop(1,500);
			break;
			case "gempack7":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+850;
			MenuControl.Instance.ShowNormalItemShop(1,850);
			break;
			case "gempack8":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+1700;
			MenuControl.Instance.ShowNormalItemShop(1,1700);
			break;
			case "gempack9":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+3600;
			MenuControl.Instance.ShowNormalItemShop(1,3600);
			break;
		#endregion
		#region bundle store
			case "bundle1":
			// ShowAllNormalItem takes parallel arrays of reward type and amount. In this code, 0
			// is gold, 1 gem, 2 stamina, and 3, 4, 5 are the attack, defense and health powerups.
			StaminaControl.Instance.changeStamina(600,true);
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+800;	
			price=0;
			for(int i =0; i<4;i++)
			{
				// Sums over the first four baseGame entries: lv*basePriceUp +
				// (lv+1)*lv³*valuePriceUp. At lv 1 each entry adds basePriceUp + 2*valuePriceUp;
				// at lv 2 it adds 2*basePriceUp + 24*valuePriceUp. baseGame needs at least four
				// entries.
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			// Gold granted is that sum times the bundle multiplier (5 here, 25 or 35 in larger
			// bundles). It is rounded by Convert.ToInt32 and added to the stored gold, while the
			// popup shows the unrounded float.
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*5);
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,2},new float[] {price*5,800,600});
			break;
			case "bundle2":
			StaminaControl.Instance.changeStamina(400,true);
			// Powerup counters are written straight to PlayerPrefs, and nothing else is notified
			// here.
			PlayerPrefs.SetInt("powerupAttack",PlayerPrefs.GetInt("powerupAttack")+20);
			PlayerPrefs.SetInt("powerupDefense",PlayerPrefs.GetInt("powerupDefense")+20);
			PlayerPrefs.SetInt("powerupHealths",PlayerPrefs.GetInt("powerupHealths")+20);
			MenuControl.Instance.ShowAllNormalItem( new int[] {2,3,4,5},new float[] {400,20,20,20});
			break;
			case "bundle3":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+1350;
			price=0;
			for(int i =0; i<4;i++)
			{
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*25);
			PlayerPrefs.SetInt("powerupAttack",PlayerPrefs.GetInt("powerupAttack")+40);
			PlayerPrefs.SetInt("powerupDefense",PlayerPrefs.GetInt("powerupDefense")+40);
			// This bundle grants gold at 25x plus 40 attack and 40 defense, so its popup list
			// {0,1,3,4} has no stamina entry.
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,3,4},new float[] {price*25,1350,40,40});
			break;
			case "bundle4":
			StaminaControl.Instance.changeStamina(800,true);
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+2000;
			price=0;
			for(int i =0; i<4;i++)
			{
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*35);
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,2},new float[] {price*35,2000,800});
			break;
			case "bundle5":
			StaminaControl.Instance.changeStamina(600,true);
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+1200;
			price=0;
			for(int i =0; i<4;i++)
			{
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*5);
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,2},new float[] {price*5,1200,600});
			break;
			case "bundle6":
			StaminaControl.Instance.changeStamina(400,true);

			PlayerPrefs.SetInt("powerupAttack",PlayerPrefs.GetInt("powerupAttack")+30);
			PlayerPrefs.SetInt("powerupDefense",PlayerPrefs.GetInt("powerupDefense")+30);
			PlayerPrefs.SetInt("powerupHealths",PlayerPrefs.GetInt("powerupHealths")+30);
			MenuControl.Instance.ShowAllNormalItem( new int[] {2,3,4,5},new float[] {400,30,30,30});
			break;
			case "bundle7":
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+3000;
			price=0;
			for(int i =0; i<4;i++)
			{
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*25);
			PlayerPrefs.SetInt("powerupAttack",PlayerPrefs.GetInt("powerupAttack")+40);
			PlayerPrefs.SetInt("powerupDefense",PlayerPrefs.GetInt("powerupDefense")+40);
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,3,4},new float[] {price*25,3000,40,40});
			break;
			case "bundle8":
			StaminaControl.Instance.changeStamina(800,true);
			MenuControl.Instance.Gem =PlayerPrefs.GetFloat("gem")+5000;
			price=0;
			for(int i =0; i<4;i++)
			{
				price +=(lv*MenuControl.Instance.baseGame[i].basePriceUp+(lv+1)*lv*lv*lv*MenuControl.Instance.baseGame[i].valuePriceUp);
			}
			MenuControl.Instance.Gold=PlayerPrefs.GetFloat("gold")+Convert.ToInt32(price*35);
			MenuControl.Instance.ShowAllNormalItem( new int[] {0,1,2},new float[] {price*35,5000,800});
			break;
		
		#endregion
		#region money iap


		case "setdestroyer":

			// Gear sets build one piece for each of slots 0 to 3 using the set's first CreateGear
			// argument. Each piece is added to the inventory as it is made, then all four are
			// shown with a count of 1.
			ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(11,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }
			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setpurple":
			ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(14,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setgreen":
			 ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(13,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setblue":
			 ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(12,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "remove_ads":
			// remove_ads and remove_ads1 write the same key, so either id has the same effect.
			PlayerPrefs.SetInt("remove_ads",1);
			break;
			case "vippack1":
			// VIP packs hand the whole grant to MenuControl, and vippack11, vippack21 and
			// vippack31 below call the same three methods.
			MenuControl.Instance.EndIapVip1();
			break;
			case "vippack2":
			MenuControl.Instance.EndIapVip2();
			break;
			case "vippack3":
			MenuControl.Instance.EndIapVip3();
			break;
		case "saleweapon1":
			// Sale items create one gear. The first argument is 0, 4 or 8 for ids ending 1, 2, 3.
			// The second is 0 for weapon, 1 for helmet and 2 for armor. The piece is added and
			// shown in the sale popup.
			GearBase ge1=CreateGearControl.Instance.CreateGear(0,0,101);
			AddGearControl.AddGear(ge1);
			SaleInventoryIngame.Instance.showInventory(ge1,1);
			break;
			case "saleweapon2":
			GearBase ge2=CreateGearControl.Instance.CreateGear(4,0,101);
			AddGearControl.AddGear(ge2);
			SaleInventoryIngame.Instance.showInventory(ge2,1);
			break;
			case "saleweapon3":
			GearBase ge3=CreateGearControl.Instance.CreateGear(8,0,101);
			AddGearControl.AddGear(ge3);
			SaleInventoryIngame.Instance.showInventory(ge3,1);
			break;
			case "salehelmet1":
			GearBase ge4=CreateGearControl.Instance.CreateGear(0,1,101);
			AddGearControl.AddGear(ge4);
			SaleInventoryIngame.Instance.showInventory(ge4,1);
			break;
			case "salehelmet2":
			GearBase ge5=CreateGearControl.Instance.CreateGear(4,1,101);
			AddGearControl.AddGear(ge5);
			SaleInventoryIngame.Instance.showInventory(ge5,1);
			break;
			case "salehelmet3":
			GearBase ge6=CreateGearControl.Instance.CreateGear(8,1,101);
			AddGearControl.AddGear(ge6);
			SaleInventoryIngame.Instance.showInventory(ge6,1);
			break;
			case "salearmor1":
			GearBase ge7=CreateGearControl.Instance.CreateGear(0,2,101);
			AddGearControl.AddGear(ge7);
			SaleInventoryIngame.Instance.showInventory(ge7,1);
			break;
			case "salearmor2":
			GearBase ge8=CreateGearControl.Instance.CreateGear(4,2,101);
			AddGearControl.AddGear(ge8);
			SaleInventoryIngame.Instance.showInventory(ge8,1);
			break;
			case "salearmor3":
			GearBase ge9=CreateGearControl.Instance.CreateGear(8,2,101);
			AddGearControl.AddGear(ge9);
			SaleInventoryIngame.Instance.showInventory(ge9,1);
			break;

		case "gemmenu":
			// The whole grant for this id is handled by MenuControl.
			MenuControl.Instance.EndSaleGem1();
			break;
		// These suffixed ids repeat the rewards of setdestroyer, setpurple, setgreen and setblue
		// exactly.
		case "setdestroyer1":

			ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(11,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }
			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setpurple1":
			ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(14,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setgreen1":
			 ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(13,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			case "setblue1":
			 ges =new GearBase[4];
			 for(int i=0; i<4;i++)
			    {

			        ges[i]=CreateGearControl.Instance.CreateGear(12,i,101);
			        AddGearControl.AddGear(ges[i]);
			    }

			MenuControl.Instance.ShowAllInventory( ges,new float[] {1,1,1,1});
			break;
			
			case "vippack11":
			MenuControl.Instance.EndIapVip1();
			break;
			case "vippack21":
			MenuControl.Instance.EndIapVip2();
			break;
			case "vippack31":
			MenuControl.Instance.EndIapVip3();
			break;
			case "remove_ads1":
			PlayerPrefs.SetInt("remove_ads",1);
			break;
		#endregion


		}
		// Complete tells Unity IAP the transaction is finished and consumables are consumed. All
		// grants above are applied synchronously before this return.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Only logs; no reward is granted and nothing else is notified.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}

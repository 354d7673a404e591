/*
 * Sells four chef-hat packs as consumables and one non-consumable upgrade per game through Unity
 * IAP, keeping one instance across scene loads. The first Awake registers all products and starts
 * the store. Until OnInitialized hands over the controller, GetProductPrices and BuyProductID do
 * nothing. ProcessPurchase then either adds a pack's hats to DataHandler.playerData and saves, or
 * asks mainMenuScript to show that game's upgrade popup.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: chef-hat packs for the shop and one upgrade a game. Kept from the loading
/// scene like the other managers.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
	public static IAPManager instance;

	public MainMenuScript mainMenuScript;
	public string[] chefHatPrice;
	public string[] upgradePrice;
	public bool buyChefHat;

	// One pack a shop price label, with the chef hats each gives.
	private static string[] chefHatProduct = { "chefhat_200", "chefhat_600", "chefhat_1500", "chefhat_4000" };
	private static int[] chefHatAmount = { 200, 600, 1500, 4000 };

	private IStoreController storeController;

	public void Awake() {
		if (instance == null) {
			DontDestroyOnLoad(this);
			instance = this;
			initializePurchasing();
		} else if (instance != this) {
			// A later copy removes only this component, so its GameObject and anything else on it
			// stay.
			Destroy(this);
		}
	}

	/// <summary>
	/// Game index 0 gives "upgrade_game1", so ids count games from 1.
	/// </summary>
	private static string upgradeProduct(int gameIndex) {
		return "upgrade_game" + (gameIndex + 1);
	}

	private void initializePurchasing() {
		// The price arrays line up by index with the products: four pack labels and one label per
		// game.
		chefHatPrice = new string[chefHatProduct.Length];
		upgradePrice = new string[GameData.totalGames];
		for (int i = 0; i < chefHatPrice.Length; i++) {
			chefHatPrice[i] = string.Empty;
		}
		for (int i = 0; i < upgradePrice.Length; i++) {
			upgradePrice[i] = string.Empty;
		}

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string product in chefHatProduct) {
			builder.AddProduct(product, ProductType.Consumable);
		}
		for (int i = 0; i < GameData.totalGames; i++) {
			builder.AddProduct(upgradeProduct(i), ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	// Empty strings stay when the store gives no price, so the menu keeps its own labels.
	public void GetProductPrices() {
		if (storeController == null) {
			return;
		}
		for (int i = 0; i < chefHatPrice.Length; i++) {
			chefHatPrice[i] = storeController.products.WithID(chefHatProduct[i]).metadata.localizedPriceString;
		}
		for (int i = 0; i < upgradePrice.Length; i++) {
			upgradePrice[i] = storeController.products.WithID(upgradeProduct(i)).metadata.localizedPriceString;
		}
	}

	public void BuyProductID(string sku) {
		if (storeController == null) {
			return;
		}
		// The outcome arrives through ProcessPurchase or OnPurchaseFailed rather than from this
		// call.
		storeController.InitiatePurchase(sku);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		Product product = args.purchasedProduct;
		// Position links an id to its amount: "chefhat_600" is index 1 and adds 600 hats, while -1
		// means an upgrade or another id.
		int pack = Array.IndexOf(chefHatProduct, product.definition.id);
		if (pack >= 0) {
			DataHandler.playerData.Chefhat += chefHatAmount[pack];
			DataHandler.save();
			// Nothing in this class clears this flag.
			buyChefHat = true;
			AnalyticsManager.instance.reportPurchase(product.definition.id, product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
		} else {
			for (int i = 0; i < GameData.totalGames; i++) {
				if (product.definition.id == upgradeProduct(i)) {
					// Here "upgrade_game3" matches i = 2, and mainMenuScript must be assigned or
					// this throws.
					mainMenuScript.showUpgradePopUp(i);
				}
			}
		}
		// Complete tells the store the purchase is finished, so it is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	// An unpaid or failed purchase changes nothing.
	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
	}
}

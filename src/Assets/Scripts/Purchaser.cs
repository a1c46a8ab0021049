/*
 * Drives Unity IAP: Start reads per-product counters from PlayerPrefs and initializes the store
 * only on genuine installs with a known install mode. After success GetProduct fills each
 * product's localized name and price and writes them into menu answers of Cont.use.actionEvents,
 * while a failed initialization retries after a second. BuyProductID starts a purchase, or
 * reapplies owned items when a receipt exists; ProcessPurchase matches the bought ID back to
 * products, raises its counter and runs Cont.use.Donate with its donateNum. Restored grants
 * non-consumable unlocks by fixed product index.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class Purchaser : MonoBehaviour, IStoreListener
{
	IStoreController store;
	IExtensionProvider provider;
	public ProductClass[] products;
	[NonSerialized]
	public static Purchaser use;

    public virtual IEnumerator Start()
    {
		use = this;
		if (Application.genuineCheckAvailable && Application.genuine && Application.installMode != ApplicationInstallMode.Unknown)
		{
			string saves = PlayerPrefs.GetString("assembly-info");
			// Each product's counter is the digit at position i * 4 of the saved string, so
			// "1xxx2" gives products[0].save 1 and products[1].save 2.
			for (int i = 0; i < products.Length && i * 4 < saves.Length; i++) products[i].save = Convert.ToInt32(saves[i * 4] + string.Empty);
			// Waits one frame if Cont.use is not set yet, since the later steps write into it.
			if (Cont.use == null) yield return new WaitForEndOfFrame();
			InitializePurchasing(false);
		}
	}

	[Serializable]
	public class ProductClass 
	{ 
		public string name; 
		public string id;
		public string[] ids;
		public ProductType type; 
		public int donateNum;
		public Product product;
		public int save;
		public string price;
		public Vector2 menuNum;
		public int prNum;
	}

	public virtual void InitializePurchasing(bool force)
	{
		if (IsInitialized() && !force) return;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each product registers under GetProductID, which is the first entry of ids when present
        // and id otherwise.
        for (int i = 0; i < products.Length; i++) builder.AddProduct(GetProductID(i), products[i].type);

        UnityPurchasing.Initialize(this, builder);
	}

	public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		store = controller; provider = extensions; StartCoroutine(GetProduct());
	}

	public virtual IEnumerator GetProduct()
	{
		yield return new WaitForEndOfFrame();
		for (int i = 0; i < products.Length; i++)
		{
			products[i].product = store.products.WithID(GetProductID(i));
			if (products[i].product != null)
			{
				string name = products[i].product.metadata.localizedTitle;
                // On Android the title is cut at the first '('; elsewhere a space is appended so
                // the price in brackets follows it.
                if (Application.platform == RuntimePlatform.Android) name = name.Split('(')[0];
                else name += " ";
                products[i].name = name;
				products[i].price = products[i].product.metadata.localizedPriceString;
				// A menuNum.x of zero means no menu entry; otherwise x picks the action event and
				// y the answer, whose label becomes "name(price)".
				if (products[i].menuNum.x != 0)  //beatyful prices
					Cont.use.actionEvents[(int)products[i].menuNum.x].@event.answer[(int)products[i].menuNum.y].name = products[i].name + "(" + products[i].price + ")";
            }
		}

		for (int i = 0; i < products.Length; i++)//hide price if it's same as another donate
			if (products[i].prNum != -1 && products[i].price == products[products[i].prNum].price) Cont.use.actionEvents[(int)products[products[i].prNum].menuNum.x].@event.answer[(int)products[products[i].prNum].menuNum.y].hide = true;
        if (Cont.use.data.cat) Cont.use.actionEvents[(int)products[5].menuNum.x].@event.answer[(int)products[5].menuNum.y].name = Localization.GetText(86);
    }

	public virtual void RestorePurchase(int text)
	{
		Debug.Log("Test");
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			var apple = provider.GetExtension<IAppleExtensions>(); 
			// Only Apple platforms restore transactions; the callback ignores its result and
			// rechecks receipts, showing a message when text is 1.
			apple.RestoreTransactions((result)=>{ Restored(text == 1); });
		} 
		else if (text == 1) Cont.use.Error("Restore failed.");
	}

	public virtual void Restored(bool text)
	{
		// Products 5, 7 and 9 are read by fixed index for the cat, infinite revive and a shop
		// item.
		if (products[5].product.hasReceipt) //cat
        {
			Cont.use.data.cat = true;
			Cont.use.catObject.gameObject.SetActive(true);
		}


		if (products[7].product.hasReceipt) 
		{ 
			Cont.use.data.infRevive = true;
			if (Cont.use.player.dead) Cont.use.Revil();
		}
		
		if (products[9].product.hasReceipt) Cont.use.data.shop[5].items[5].s = true;

		if (text)
		{
			StartCoroutine(Cont.use.ResetText(1));
			Cont.use.helpText[0] = Localization.GetText(198);
			Cont.use.helpText[1] = "Purshase restored.";
		}
	}

    public virtual void OnInitializeFailed(InitializationFailureReason error)
    {
		Debug.Log("OnInitializeFailed InitializationFailureReason: " + error);
		StartCoroutine(RestartInitialization());
    }

	public virtual IEnumerator RestartInitialization()
	{
		yield return new WaitForSeconds(1);
		InitializePurchasing(false);
	}

	public virtual bool IsInitialized()
	{
		return store != null && provider != null;
	}

	public virtual void BuyProductID(int productId)
	{
		if (IsInitialized())
		{
			if (products[productId].product != null && products[productId].product.availableToPurchase)
			{
				// An owned product is reapplied through Restored rather than bought again.
				if (!products[productId].product.hasReceipt)
				{
					// This pairs with IgnorePause(false) in ProcessPurchase and OnPurchaseFailed.
					Cont.use.IgnorePause(true);//ignore error
					store.InitiatePurchase(products[productId].product);
				}
				else Restored(true);
			}
			else Cont.use.Error("Not purchasing product, either is not found or is not available for purchase");
		}
		else Cont.use.Error("Not initialized.");
	}

	public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		bool valid = false;
		for (int i = 0; i < products.Length; i++)
		{
			if (string.Equals(args.purchasedProduct.definition.id, GetProductID(i), StringComparison.Ordinal))
			{
				// The loop does not stop at the first match, so every product with this ID is
				// counted and donated; Complete is returned even when none matched.
				products[i].save += 1;
				StartCoroutine(Cont.use.Donate(products[i].donateNum, true));
				valid = true;
			}
		}
		if (!valid) Cont.use.Error(string.Format("ProcessFAIL: Product: '{0}'", args.purchasedProduct.definition.id));

		Cont.use.IgnorePause(false);//error back
		return PurchaseProcessingResult.Complete;
	}

	public virtual void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Cont.use.Error(Localization.GetText(265) + ": " + Localization.GetText(324));
		Cont.use.IgnorePause(false);
	}

	public virtual string GetProductID(int v)
	{
		return (products[v].ids.Length > 0) ? products[v].ids[0] : products[v].id;
	}
}

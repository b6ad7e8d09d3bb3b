/*
 * Runs in-app payments and the restoring of unfinished payments, with a server start call, a store
 * or XimPay payment, and a server complete call. For Google Play and the App Store, a purchase
 * goes PurchaseItem, confirm popup, ConfirmPurchaseCallback, payment start API,
 * ResponsePurchaseItem, store purchase, CompleteBilling, complete API, ResponseCompleteBilling,
 * then consume and _PayCallback. XimPay payments leave the app, and OnApplicationFocus sends the
 * completion when the app is active again. Restores reuse the same completion path by pointing
 * _PayCallback at RestoreComplete or RestoreComplete_Ximpay, which each take the next pending
 * entry until both lists are empty. All steps share the fields below, so a second flow started
 * before the first ends overwrites its key, endpoint and callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using OnePF;

public class InAppBilling : Common_Init
{
	/// <summary>
	/// The store purchase being completed; it is consumed after the server accepts it, and set to
	/// null only when that consume succeeds.
	/// </summary>
	private Purchase Purchasing = null;
	/// <summary>
	/// Inventory from the last restore query, used for product titles in the restore message;
	/// cleared once the store restore list is finished.
	/// </summary>
	private Inventory RestoreInventory = null;

	/// <summary>
	/// Set only for MONEY products in PurchaseItem and read back in ConfirmPurchaseCallback.
	/// </summary>
	private ProductInterface _PayProduct;
	private int _PayKeyNo = 0;
	/// <summary>
	/// Store product id of the current payment; replaced by the server's pay_key for XimPay and by
	/// the purchase's Sku during restores.
	/// </summary>
	private string _PayKey = null;
	/// <summary>
	/// Called with the server reply once a payment completes; during restores it points at
	/// RestoreComplete or RestoreComplete_Ximpay so each completion moves on to the next entry.
	/// </summary>
	private Action<SimpleJSON.JSONNode> _PayCallback = null;
	/// <summary>
	/// Endpoint used by both completion methods; restores choose it from the pay type, and a
	/// negative pay type keeps the previous value.
	/// </summary>
	private string _PayCompleteApi = null;
	private int _AgeType = 0;

	/// <summary>
	/// Set when a XimPay payment is handed off; together with lostFocus it detects the return to
	/// the app.
	/// </summary>
	private bool ximpayStart = false;
	private bool lostFocus = false;
	private string _ximpayPurchasingReceipt = null;
	private float _ximpayPurchaseStartTime = 0.0f;
	private float _ximpayMaxWaitingTime = 20.0f;
	
	/// <summary>
	/// Called once when both the store restore and the XimPay restore have nothing left.
	/// </summary>
	private Action _RestoreCallback = null;
	/// <summary>
	/// Pending store purchases; the head is the entry being completed and is removed only in
	/// RestoreComplete.
	/// </summary>
	private List<Purchase> RestoreList = null;
	/// <summary>
	/// Copy of the bag's mail objects shown by the package result popup during a XimPay restore.
	/// </summary>
	private List<CommonObj> CachedMailItemGetList = null;

	/// <summary>
	/// Cast from ClientDataManager.getPayType; it picks the complete endpoint and which result
	/// popup is shown.
	/// </summary>
	private enum ENUM_PAY_TYPE
	{
		SHOP = 0,
		PACKAGE
	}
	
	/// <summary>
	/// Only MONEY products go through billing; their confirm popup continues in
	/// ConfirmPurchaseCallback, while every other buy type gives the caller's callback straight to
	/// the popup.
	/// </summary>
	public void PurchaseItem(ProductInterface obj, Action<SimpleJSON.JSONNode> Callback, int AgeType)
	{
		Item.ENUM_ITEM_BUY_TYPE buyType = obj.ProductBuyType;
		switch(buyType)
		{
			case Item.ENUM_ITEM_BUY_TYPE.MONEY :
				{
					_PayProduct = obj;
					_AgeType = AgeType;
					_PayCallback = Callback;

					PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.BUY, obj, 1, ConfirmPurchaseCallback);
				}
				return ;
		}

		PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.BUY, obj, 1, Callback);
	}
	
	/// <summary>
	/// Adds to the caller's dictionary with Add, so a dictionary that already holds pay_key_no or
	/// age_type throws ArgumentException.
	/// </summary>
	public void PurchaseItem(string StartApi, string CompleteApi, Dictionary<string, string> datas, int PayKeyNo, int AgeType, Action<SimpleJSON.JSONNode> Callback)
	{
		datas.Add("pay_key_no", PayKeyNo.ToString());
		datas.Add("age_type", AgeType.ToString());
		
		_PayKeyNo = PayKeyNo;
		_PayKey = SingleInstance<ClientDataManager>.Instance.getPaymentKey(_PayKeyNo);
		_PayCallback = Callback;
		_PayCompleteApi = CompleteApi;
		
		SingleInstance<NetworkManager>.Instance.requestApi(
			StartApi,
			datas,
			ResponsePurchaseItem, 
			Popup_Loading.LoadingType.Basic,
			WWWEx.ENUM_PROGRESS_TYPE.API,
			true
		);
	}
	
	private void ConfirmPurchaseCallback(SimpleJSON.JSONNode data)
	{
		Dictionary<string, string> datas = new Dictionary<string, string>();
		datas.Add("item_no", _PayProduct.ProductTag(ENUM_PRODUCT_ACTION_TYPE.BUY).ToString());
		datas.Add("item_type", _PayProduct.ProductTypeString);
		
		// A product bought from the shop uses the payment_start and payment_complete endpoints
		// with its own pay key number.
		PurchaseItem("game_payment/payment_start.php", "game_payment/payment_complete.php", datas, _PayProduct.ProductPayKey, _AgeType, _PayCallback);
	}
	
	private void ResponsePurchaseItem(SimpleJSON.JSONNode data)
	{
		// Any error node shows the age cash denial message and ends the purchase.
		SimpleJSON.JSONNode errorNode = data["error"];
		if (errorNode != null)
		{
			PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("CheckAgeCashDenied"));
			return;
		}

		if (data["on_process"] != null)
		{
			// on_process of 1 means a XimPay payment is still running, so a second one is not
			// started.
			if (data["on_process"].AsInt == 1)
			{
				PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("PayOnXimpayProcess"));
				return;
			}
		}

		switch (SingleInstance<GameManager>.Instance.GameStore)
		{
		case GameManager.ENUM_STORE_PLATFORM.CULTURELAND_STORE :
		case GameManager.ENUM_STORE_PLATFORM.ONE_STORE :
			break;
		case GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE :
		case GameManager.ENUM_STORE_PLATFORM.APP_STORE :
			{
				PopupInstance<Popup_Prevent>.Show();
				
				// Inventory is checked first so an unconsumed purchase of the same product is
				// completed instead of being bought again.
				PLServiceManager.StoreInstance.queryInventory((result, inventory) =>
				{
					bool isEndedRestore = false;
					if (inventory != null)
					{
						Purchasing = inventory.GetPurchase(_PayKey);
						if (Purchasing != null)
						{
							isEndedRestore = true;
							CompleteBilling(getPurchaseReceipt(Purchasing));
						}

						// Only hidden here when inventory is non-null; otherwise the purchase
						// callback below hides it.
						PopupInstance<Popup_Prevent>.Hide();
					}
					
					if (isEndedRestore == false)
					{
						PLServiceManager.StoreInstance.purchaseItem(_PayKey, null, (arg1, arg2) => 
						{
							Purchasing = arg2;

							if (arg1)
							{
								CompleteBilling(getPurchaseReceipt(Purchasing));
							}
							else if (Purchasing != null && Purchasing.PurchaseState == 0)
							{
								CompleteBilling(getPurchaseReceipt(Purchasing));
							}
							else
							{
								// A null receipt makes CompleteBilling show the cancel message.
								CompleteBilling(null);
							}

							PopupInstance<Popup_Prevent>.Hide();
						});
					}
				});
			}
			break;
			case GameManager.ENUM_STORE_PLATFORM.XimPay :
			{
					if (data["ximpay_receipt"] != null)
					{
						_ximpayPurchasingReceipt = data["ximpay_receipt"].Value;
					}

					// already_pay of 1 skips the external payment and completes with the server's
					// receipt.
					if (data["already_pay"] != null && data["already_pay"].AsInt == 1)
					{
						CompleteBilling_Ximpay(_ximpayPurchasingReceipt);
					}
					else
					{
						// Marks the hand-off so the next loss and return of focus resumes
						// completion.
						ximpayStart = true;

						if (data["pay_key"] != null)
						{
							_PayKey = data["pay_key"].Value;
						}

						PLServiceManager.StoreInstance.paymentXimpay(_PayKey, _ximpayPurchasingReceipt);
					}
			}
			break;
		}
	}

	/// <summary>
	/// Shows loading, waits 2 seconds, then requests completion; ResponseCompleteBilling_Ximpay
	/// hides the loading popup.
	/// </summary>
	IEnumerator ximpayPaymentCompleteProcess()
	{
		PopupInstance<Popup_Loading>.Show();
		
		yield return new WaitForSeconds(2.0f);
		
		CompleteBilling_Ximpay(_ximpayPurchasingReceipt);
	}

	/// <summary>
	/// lostFocus records whether a XimPay payment had started when focus was lost; on return both
	/// flags are cleared so completion runs once per payment. With ximpayStart true, losing focus
	/// sets lostFocus true and regaining it starts the coroutine; if focus was lost first, nothing
	/// runs.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (!focus)
			lostFocus = ximpayStart;
		else if (lostFocus)
		{
			ximpayStart = lostFocus = false;
			StartCoroutine(ximpayPaymentCompleteProcess());
		}
	}
	
	/// <summary>
	/// Only Google Play and App Store receipts count as valid; for every other store, or an empty
	/// or null receipt, the cancel message is shown and no request is sent.
	/// </summary>
	private void CompleteBilling(string Receipt)
	{
		bool isValidPurchase = false;
		
		string receipt_str = null;
		
		switch (SingleInstance<GameManager>.Instance.GameStore)
		{
		case GameManager.ENUM_STORE_PLATFORM.CULTURELAND_STORE :
		case GameManager.ENUM_STORE_PLATFORM.ONE_STORE :
			break;
		case GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE :
		case GameManager.ENUM_STORE_PLATFORM.APP_STORE :
			{
				isValidPurchase = !string.IsNullOrEmpty(Receipt);
				receipt_str = Receipt;
			}
			break;
		}
		
		if (isValidPurchase)
		{
			Dictionary<string, string> datas = new Dictionary<string, string>();
			datas.Add("pay_receipt", receipt_str);
			SingleInstance<NetworkManager>.Instance.requestApi(
				_PayCompleteApi,
				datas,
				ResponseCompleteBilling,
				Popup_Loading.LoadingType.Basic,
				WWWEx.ENUM_PROGRESS_TYPE.API,
				true);
		}
		else
		{
			PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("PaymentCancelMessage"));
		}
	}

	private void ResponseCompleteBilling(SimpleJSON.JSONNode data)
	{
		SimpleJSON.JSONNode errorNode = data["error"];
		// bError is true when there is no error or the error is already_pay, and both cases are
		// handled as a successful payment.
		bool bError = (errorNode == null || errorNode.Value == "already_pay");
		if (bError)
		{
			MonoSingleInstance<Analytics>.Instance.trackRevenueEvent(_PayKey);

			// The callback runs whether or not the consume succeeds; only Purchasing is left set
			// on failure.
			PLServiceManager.StoreInstance.consumeProduct(Purchasing, (_arg1, _arg2) =>
			{
				if (_arg1 == true)
				{
					Purchasing = null;
				}

				if (_PayCallback != null)
				{
					_PayCallback(data);
				}
			});
		}
		else if (errorNode.Value.CompareTo("consume_not_pass") == 0)
		{
			RestoreComplete(data);
		}
		else
		{
			PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("PaymentErrorMessage"));
		}
	}

	/// <summary>
	/// Returns true on both paths; the result comes later through the callback.
	/// </summary>
	public bool Restore(Action RestoreCallback)
	{
		PopupInstance<Popup_Prevent>.Show();

		_RestoreCallback = RestoreCallback;

		// Restore_Ximpay leaves GameStore set to XimPay, and getPurchaseReceipt and
		// CompleteBilling branch on it, so the store is reset before querying.
		SingleInstance<GameManager>.Instance.resetDefaultGameStore();
		// Without an initialised store that supports subscriptions, the store list is skipped and
		// only XimPay entries are restored.
		if (PLServiceManager.StoreInstance.IsInit && PLServiceManager.StoreInstance.areSubscriptionsSupported())
		{
			PLServiceManager.StoreInstance.queryInventory((result, inventory) =>
			{
				if (inventory != null)
				{
					RestoreList = inventory.GetAllPurchases();
					RestoreInventory = inventory;
				}
				else
				{
					RestoreList = null;
				}

				RestoreContinue(RestoreCallback);
			});
			return true;
		}
		else
		{
			RestoreList = null;
			RestoreContinue(RestoreCallback);
			return true;
		}
	}

	/// <summary>
	/// Completes the head of RestoreList without removing it; RestoreComplete removes it after the
	/// server replies. When no entry is left, the XimPay restore starts, and the callback is called
	/// here only if that has nothing to do.
	/// </summary>
	private void RestoreContinue(Action RestoreCallback)
	{
		Debug.LogError("Restore Call");
		_RestoreCallback = RestoreCallback;

		bool Restoring = false;
		if (RestoreList != null)
		{
			if (RestoreList.Count > 0)
			{
				Debug.LogError("Restore Start");

				PopupInstance<Popup_Prevent>.Hide();

				Restoring = true;

				Purchasing = RestoreList[0];

				_PayKey = Purchasing.Sku;
				_PayKeyNo = SingleInstance<ClientDataManager>.Instance.getPayKeyNo(_PayKey);
				// Routes the completion reply to RestoreComplete so the chain continues.
				_PayCallback = RestoreComplete;

				int payType = SingleInstance<ClientDataManager>.Instance.getPayType (_PayKey);
				if (payType >= 0)
				{
					switch ((ENUM_PAY_TYPE)payType)
					{
						case ENUM_PAY_TYPE.SHOP :
							_PayCompleteApi = "game_payment/payment_complete.php";
							break;
						case ENUM_PAY_TYPE.PACKAGE :
							_PayCompleteApi = "game_payment/payment_banner_package_complete.php";
							break;
					}	
				}

				CompleteBilling(getPurchaseReceipt(Purchasing));
			}
		}
		
		if(Restoring == false)
		{
			RestoreInventory = null;

			if (!Restore_Ximpay(_RestoreCallback))
			{
				if (_RestoreCallback != null)
				{
					_RestoreCallback();
				}
			}
			
			PopupInstance<Popup_Prevent>.Hide();
		}
	}

	/// <summary>
	/// Google Play sends the purchase's original JSON; other stores send its Receipt.
	/// </summary>
	private string getPurchaseReceipt(Purchase purchase)
	{
		return (SingleInstance<GameManager>.Instance.GameStore == GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE) ? purchase.OriginalJson : purchase.Receipt;
	}

	/// <summary>
	/// Removes the head entry; consume_not_pass continues straight to the next entry, and any other
	/// reply shows the start date and product title before RestoreCompleteContinue.
	/// </summary>
	public void RestoreComplete(SimpleJSON.JSONNode data)
	{
		Purchase launchPurchase = null;
		if (RestoreList != null)
		{
			if (RestoreList.Count > 0)
			{
				launchPurchase = RestoreList[0];
				RestoreList.RemoveAt(0);
			}
		}

		SimpleJSON.JSONNode errorNode = data["error"];

		if (errorNode != null && errorNode.Value.CompareTo("consume_not_pass") == 0)
		{
			RestoreContinue(_RestoreCallback);
		}
		else
		{
			string startDateTime = data["pay_start_date"].Value;
			string message = CommonNew.StrBuilder.AppendFormat(SingleInstance<StringManager>.Instance.getString("RestorePaymentGuildMessage"),
				startDateTime, RestoreInventory.GetSkuDetails(launchPurchase.Sku).Title).ToString();

			PopupInstance<Popup_Message>.Show().setPopupCancel(message, RestoreCompleteContinue, null, null);
		}
	}

	/// <summary>
	/// Shows the restored result, then continues at once without waiting for the popup to close.
	/// </summary>
	private void RestoreCompleteContinue()
	{
		int payType = SingleInstance<ClientDataManager>.Instance.getPayType (_PayKey);
		if (payType >= 0)
		{
			ENUM_PAY_TYPE paytype = (ENUM_PAY_TYPE)payType;
			switch (paytype)
			{
				case ENUM_PAY_TYPE.SHOP :
				int payKeyNo = SingleInstance<ClientDataManager>.Instance.getPayKeyNo(_PayKey);
				List<Item.ItemInfoData> itemList = SingleInstance<ClientDataManager>.Instance.getItemInfoList();
				Item item = null;
				// The last item whose pay key matches wins if several match.
				for (int i = 0; i < itemList.Count; ++i)
				{
					if (itemList[i].ItemPayKey == payKeyNo)
					{
						item = SingleInstance<GameManager>.Instance.makeItem(itemList[i].ItemNo);
					}
				}
				
				if (item != null)
				{
					PopupInstance<Popup_ShopBuyResult>.Show().UserItem = item;
				}
				break;

				case ENUM_PAY_TYPE.PACKAGE :
					MonoSingleInstance<AccountManager>.Instance.Player.ItemMailGetShow();
				break;
			}
		}

		RestoreContinue(_RestoreCallback);
	}

	/// <summary>
	/// Returns false with an empty list so the caller calls the callback itself; otherwise switches
	/// GameStore to XimPay and starts the chain.
	/// </summary>
	public bool Restore_Ximpay(Action RestoreCallback)
	{
		if (SingleInstance<PLServiceManager>.Instance.PLXimpayList.Count == 0)
		{
			return false;
		}
		SingleInstance<GameManager>.Instance.GameStore = GameManager.ENUM_STORE_PLATFORM.XimPay;

		_RestoreCallback = RestoreCallback;
		RestoreContinue_Ximpay();
		return true;
	}

	/// <summary>
	/// Uses the head entry's cbParam as the receipt; RestoreComplete_Ximpay removes that entry
	/// after the server replies.
	/// </summary>
	private void RestoreContinue_Ximpay()
	{
		PopupInstance<Popup_Prevent>.Show();

		if (SingleInstance<PLServiceManager>.Instance.PLXimpayList.Count == 0)
		{
			if (_RestoreCallback != null)
			{
				_RestoreCallback();
			}

			PopupInstance<Popup_Prevent>.Hide();
		}
		else
		{
			PLXimpay plXimpay = SingleInstance<PLServiceManager>.Instance.PLXimpayList[0];

			_PayKey = plXimpay.payKey;
			_PayKeyNo = plXimpay.payKeyNo;
			_PayCallback = RestoreComplete_Ximpay;

			int payType = SingleInstance<ClientDataManager>.Instance.getPayType (_PayKey);
			if (payType >= 0)
			{
				switch ((ENUM_PAY_TYPE)payType)
				{
				case ENUM_PAY_TYPE.SHOP :
					_PayCompleteApi = "game_payment/payment_complete.php";
					break;
				case ENUM_PAY_TYPE.PACKAGE :
					_PayCompleteApi = "game_payment/payment_banner_package_complete.php";
					break;
				}
			}

			CompleteBilling_Ximpay(plXimpay.cbParam);
			
		}
	}

	private void CompleteBilling_Ximpay(string Receipt)
	{
		Dictionary<string, string> datas = new Dictionary<string, string>();
		datas.Add("pay_receipt", Receipt);
		SingleInstance<NetworkManager>.Instance.requestApi(
			_PayCompleteApi,
			datas,
			ResponseCompleteBilling_Ximpay,
			Popup_Loading.LoadingType.Basic,
			WWWEx.ENUM_PROGRESS_TYPE.API,
			true);
	}

	/// <summary>
	/// Status 0, or no ximpay_status at all, does nothing more; -1 and -2 count as completed; every
	/// other status shows the cancel message.
	/// </summary>
	private void ResponseCompleteBilling_Ximpay(SimpleJSON.JSONNode data)
	{
		if (PopupInstance<Popup_Loading>.IsActive)
		{
			PopupInstance<Popup_Loading>.Hide();
		}

		if (data["ximpay_status"] != null)
		{
			int ximpayStatus = data["ximpay_status"].AsInt;
			switch (ximpayStatus)
			{
				case 0:
					break;
				case -1:
				case -2:
					{
						// Revenue is tracked only for the statuses that complete the payment.
						PLServiceManager.Adjust.trackRevenueEvent(JpManager.Instance.getBillingToken(_PayKey),
							SingleInstance<ClientDataManager>.Instance.getPaymentPrice (_PayKey), SingleInstance<ClientDataManager>.Instance.getPaymentCurrency (_PayKey));
						PLServiceManager.AmazonInstance.RecordPayment(SingleInstance<ClientDataManager>.Instance.getPaymentPrice(_PayKey), 
							_PayKey, SingleInstance<ClientDataManager>.Instance.getPaymentPriceString(_PayKey), SingleInstance<GameManager>.Instance.GameStore.ToString(), SingleInstance<ClientDataManager>.Instance.getPaymentCurrency(_PayKey));
						if (_PayCallback != null )
						{
							_PayCallback(data);
						}
					}
					break;
				default:
					{
						PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("PaymentCancelMessage"));
					}
					break;
			}
		}
	}

	/// <summary>
	/// Removes the head entry and keeps its title for the message.
	/// </summary>
	public void RestoreComplete_Ximpay(SimpleJSON.JSONNode data)
	{
		string launchString = string.Empty;
		if (SingleInstance<PLServiceManager>.Instance.PLXimpayList.Count > 0)
		{
			launchString = SingleInstance<PLServiceManager>.Instance.PLXimpayList[0].title;
			SingleInstance<PLServiceManager>.Instance.PLXimpayList.RemoveAt(0);
		}

		PopupInstance<Popup_Prevent>.Hide();

		// Status 2 lists receipts the server has already consumed; every pending entry whose
		// cbParam is in that list is dropped before moving on.
		if (data["ximpay_consume_status"] != null && data["ximpay_consume_status"].AsInt == 2)
		{
			if (data["ximpay_consume_cbparam"] != null)
			{
				SimpleJSON.JSONNode receiptList = data["ximpay_consume_cbparam"];

				List<string> removeParamList = new List<string>();
				for (int i = 0; i < receiptList.Count; ++i)
				{
					string receipt = receiptList[i].Value;
					removeParamList.Add(receipt);
				}
				SingleInstance<PLServiceManager>.Instance.PLXimpayList.RemoveAll
				(
					(PLXimpay target) =>
					{
						return removeParamList.Contains(target.cbParam);
					}
				);

				PopupInstance<Popup_Message>.Show().setPopupCancel(SingleInstance<StringManager>.Instance.getString("XimpayConsumeUnusually"), () => RestoreContinue_Ximpay(), null, null);
			}
		}
		else
		{
			// The mail objects are copied so the package popup shows this restore's rewards.
			if (CachedMailItemGetList == null)
			{
				CachedMailItemGetList = new List<CommonObj>();
			}
			else
			{
				CachedMailItemGetList.Clear();
			}
			
			UserBag userBag = MonoSingleInstance<AccountManager>.Instance.Player.Bag;
			for (int itemBagMailGetIndex = 0;  itemBagMailGetIndex < userBag.MailGetObjs.Count; itemBagMailGetIndex++)
			{
				 CachedMailItemGetList.Add(userBag.MailGetObjs[itemBagMailGetIndex]);
			}
			
			for (int itemBagMailEtcIndex = 0;  itemBagMailEtcIndex < userBag.MailEtcObjs.Count; itemBagMailEtcIndex++)
			{
				  CachedMailItemGetList.Add(userBag.MailEtcObjs[itemBagMailEtcIndex]);
			}

			string startDateTime = data["pay_start_date"].Value;
			string message = CommonNew.StrBuilder.AppendFormat(SingleInstance<StringManager>.Instance.getString("RestorePaymentGuildMessage"),
			                                                   startDateTime, launchString).ToString();

			PopupInstance<Popup_Message>.Show().setPopupCancel(message, RestoreCompleteContinue_Ximpay, null, null);
		}
	}

	/// <summary>
	/// When a result popup is shown, its exit callback continues the restore after it closes;
	/// IsAlreadyPopUp keeps that from also continuing here, so each entry advances once.
	/// </summary>
	private void RestoreCompleteContinue_Ximpay()
	{
		int payType = SingleInstance<ClientDataManager>.Instance.getPayType(_PayKey);
		bool IsAlreadyPopUp = false;
		
		if (payType >= 0)
		{
			ENUM_PAY_TYPE paytype = (ENUM_PAY_TYPE)payType;
			switch (paytype)
			{
			case ENUM_PAY_TYPE.SHOP:
			{
					int payKeyNo = SingleInstance<ClientDataManager>.Instance.getPayKeyNo(_PayKey);
					List<Item.ItemInfoData> itemList = SingleInstance<ClientDataManager>.Instance.getItemInfoList();
					Item item = null;
					for (int i = 0; i < itemList.Count; ++i)
					{
						if (itemList[i].ItemPayKey == payKeyNo)
						{
							item = SingleInstance<GameManager>.Instance.makeItem(itemList[i].ItemNo);
						}
					}

					if (item != null)
					{
						IsAlreadyPopUp = true;

						Popup_ShopBuyResult popUp = PopupInstance<Popup_ShopBuyResult>.Show();
						popUp.UserItem = item;
						popUp.exitCallback = RestoreContinue_Ximpay;
					}
				}
				break;
				
			case ENUM_PAY_TYPE.PACKAGE:
			{
					if (CachedMailItemGetList.Count > 0)
					{
						IsAlreadyPopUp = true;
						
						Popup_ItemGet popup = PopupInstance<Popup_ItemGet>.Show();
						popup.setGetList(CachedMailItemGetList);
						popup.exitCallback = RestoreContinue_Ximpay;
						popup.ShowReward(SingleInstance<StringManager>.Instance.getString("ItemGetMail"),false);
					}
				}
				break;
			}
		}

		if (!IsAlreadyPopUp)
		{
			RestoreContinue_Ximpay();
		}
	}
}

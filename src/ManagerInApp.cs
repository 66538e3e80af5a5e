/*
 * Sets up in-app billing for two ruby packs and credits the rubies when a purchase completes. init
 * registers both SKUs, subscribes the purchase, consume and setup handlers, then connects. A
 * successful setup requests product details, and a successful retrieval sets the flag read through
 * isInited. A successful purchase of either SKU is consumed at once, and only the consume result
 * adds rubies through ManagerGame and refreshes the ruby display of ManagerScenePlayNormal. The
 * handlers and state are static, so they are shared by every instance.
 */
using System;
using UnityEngine;

public class ManagerInApp : MonoBehaviour 
{
    [Header("- Inapp item Start Pack -")]
    public static int _INAPP_RUBY_300_PRICE = 1000;
    public static int _INAPP_RUBY_300_RUBY = 300;

    public static int _INAPP_RUBY_1000_PRICE = 3000;
    public static int _INAPP_RUBY_1000_RUBY = 1200;

    /// <summary>
    /// Product identifiers registered with the billing client and matched against each purchase
    /// result.
    /// </summary>
    public const string ANDROID_INAPP_SKU_INAPP_RUBY_300 = "inapp_ruby_300";
    public const string ANDROID_INAPP_SKU_INAPP_RUBY_1000 = "inapp_ruby_1000";

	private static bool _isInited = false;

	void Awake()
	{
		// Every Awake runs init again; the remove-then-add below keeps the purchase and consume
		// handlers registered once, while AddProduct and Connect run again.
		init ();
	}

    /// <summary>
    /// 인앱 연결 초기화
    /// </summary>
    public static void init()
    {
		AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_INAPP_SKU_INAPP_RUBY_300);
		AndroidInAppPurchaseManager.Client.AddProduct(ANDROID_INAPP_SKU_INAPP_RUBY_1000);

		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;

		AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

		// OnBillingConnected removes this handler after the first setup result.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.Client.Connect();

		AndroidNativeSettings.Instance.base64EncodedPublicKey = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	}
	
	public static void Purchase(string SKU)
	{
		AndroidInAppPurchaseManager.Client.Purchase(SKU);
	}
	
	public static void Consume(string SKU)
	{
		AndroidInAppPurchaseManager.Client.Consume(SKU);
	}

	/// <summary>
	/// Becomes true only after product details are retrieved successfully; nothing here resets it.
	/// </summary>
	public static bool isInited
	{
		get
		{
			return _isInited;
		}
	}

	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate Purchase)
	{
		//상품구입이 완료되었을 시 응답을 받음
		if ( Purchase.SKU.Equals( ANDROID_INAPP_SKU_INAPP_RUBY_300 ) || Purchase.SKU.Equals( ANDROID_INAPP_SKU_INAPP_RUBY_1000 ) )
		{
			// Consuming lets the same SKU be bought again and leads to OnProductConsumed, where
			// the rubies are granted.
			Consume(Purchase.SKU);
		}
	}
	
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate Purchase)
	{
		//상품소비가 완료되었을 시 응답을 받음
		if ( Purchase.SKU.Equals( ANDROID_INAPP_SKU_INAPP_RUBY_300 ) )
		{
			// Rubies are granted only when the consume succeeds, so a purchase whose consume fails
			// grants nothing here.
			ManagerGame.instance.AddRuby( _INAPP_RUBY_300_RUBY );
			ManagerScenePlayNormal.instance._UI.UiUpdateRuby();
		}
		else if ( Purchase.SKU.Equals( ANDROID_INAPP_SKU_INAPP_RUBY_1000 ) )
		{
			ManagerGame.instance.AddRuby( _INAPP_RUBY_1000_RUBY );
			ManagerScenePlayNormal.instance._UI.UiUpdateRuby();
		}
	}

	private static void OnProductPurchased(BillingResult result)
	{
		// Failed purchase results are ignored.
		if(result.IsSuccess) 
		{
			OnProcessingPurchasedProduct( result.Purchase );
		} 
		else 
		{
		}
	}

	private static void OnProductConsumed(BillingResult result)
	{
		if(result.IsSuccess) 
		{
			OnProcessingConsumeProduct( result.Purchase );
		} 
		else 
		{
		}
	}

	private static void OnBillingConnected(BillingResult result)
	{
		// Unsubscribing first makes this a one-shot handler for the setup result.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.IsSuccess) 
		{
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		}
	}

	private static void OnRetrieveProductsFinised(BillingResult result)
	{
		// This handler also unsubscribes itself, so it runs once.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if(result.IsSuccess) 
		{
			_isInited = true;
			//상품 서버 연결 성공
		} 
		else 
		{
			//상품 서버 연결 실패
		}
	}
}

// Stand-in for the Android native plug-in (billing, Google Play Games sign-in, achievements and
// leaderboards, Google Analytics). Nothing is sent anywhere. Every answer comes on a later frame, as
// from the real services. Billing connects and lists products, but every purchase comes back not
// successful: no purchase is ever paid here (only a test may switch PurchasesSucceed on). Sign-in
// succeeds as an offline player; achievements, steps and scores are kept and printed when their
// screens are asked for. Analytics prints each view.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Runs service answers on the next frame.</summary>
    internal static class Services
    {
        static readonly List<KeyValuePair<int, Action>> _Pending = new List<KeyValuePair<int, Action>>();
        static bool _Hooked;

        public static void Later(Action answer)
        {
            if (!_Hooked) { _Hooked = true; Engine.FrameUpdate += Run; }
            _Pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        static void Run()
        {
            foreach (KeyValuePair<int, Action> p in _Pending.ToList())
                if (p.Key > Time.frameCount) _Pending.Remove(p); // asked before the engine was reset
                else if (p.Key < Time.frameCount) { _Pending.Remove(p); Engine.Guard(p.Value); }
        }
    }
}

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : new()
    {
        static T _Instance;
        public static T Instance { get { if (_Instance == null) _Instance = new T(); return _Instance; } }
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool IsSuccess;
    public GooglePurchaseTemplate Purchase;
    public BillingResult(bool success, string sku = null)
    {
        IsSuccess = success;
        Purchase = sku == null ? null : new GooglePurchaseTemplate { SKU = sku };
    }
}

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed, ActionBillingSetupFinished, ActionRetrieveProducsFinished;
    public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

    public readonly List<string> Products = new List<string>();
    /// <summary>Off: every purchase is declined. Only a test switches it on.</summary>
    public bool PurchasesSucceed { get; set; }

    public void AddProduct(string sku) { if (!Products.Contains(sku)) Products.Add(sku); }
    public void Connect() { Services.Later(() => ActionBillingSetupFinished?.Invoke(new BillingResult(true))); }
    public void RetrieveProducDetails() { Services.Later(() => ActionRetrieveProducsFinished?.Invoke(new BillingResult(true))); }
    public void Purchase(string sku)
    {
        bool paid = PurchasesSucceed && Products.Contains(sku);
        Debug.Log("Billing: purchase " + sku + (paid ? " paid" : " declined"));
        Services.Later(() => ActionProductPurchased?.Invoke(new BillingResult(paid, sku)));
    }
    public void Consume(string sku) { Services.Later(() => ActionProductConsumed?.Invoke(new BillingResult(true, sku))); }
}

public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
    public string base64EncodedPublicKey = string.Empty;
}

public class AndroidGoogleAnalytics
{
    public void StartTracking() { }
    public void SendView(string view) { Debug.Log("Analytics view: " + view); }
}

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}

public class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static readonly GooglePlayConnection Instance = new GooglePlayConnection();

    public void Connect()
    {
        Services.Later(() =>
        {
            Debug.Log("Google Play: signed in as an offline player");
            ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true });
        });
    }
}

public class GooglePlayManager
{
    public static readonly GooglePlayManager Instance = new GooglePlayManager();
    public readonly HashSet<string> Unlocked = new HashSet<string>();
    public readonly Dictionary<string, int> Steps = new Dictionary<string, int>();
    public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

    public void UnlockAchievementById(string id) { Unlocked.Add(id); }
    public void IncrementAchievementById(string id, int steps) { Steps[id] = (Steps.TryGetValue(id, out int s) ? s : 0) + steps; }
    public void SubmitScoreById(string id, long score) { Scores[id] = score; }

    public void ShowAchievementsUI()
    {
        Debug.Log("Achievements: " + Unlocked.Count + " unlocked");
        foreach (string id in Unlocked.OrderBy(i => i)) Debug.Log("  unlocked " + id);
        foreach (KeyValuePair<string, int> p in Steps.OrderBy(p => p.Key)) Debug.Log("  " + p.Key + " steps " + p.Value);
    }

    public void ShowLeaderBoardsUI()
    {
        Debug.Log("Leaderboards: " + Scores.Count + " scores");
        foreach (KeyValuePair<string, long> p in Scores.OrderBy(p => p.Key)) Debug.Log("  " + p.Key + " " + p.Value);
    }
}

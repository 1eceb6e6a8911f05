// Stand-in for the KTInApp billing plug-in: there is no store here, so every answer is unpaid.
using System;

public class KTInApp
{
    const string NoStore = "no store on this machine";
    static KTInApp shared;

// The success events are never raised here; only tests raise them.
#pragma warning disable CS0067
    public event Action<string> KTPurchaseSuccessful;
    public event Action<string> KTPurchaseFailed;
    public event Action<string> KTRestorePurchaseSuccessful;
    public event Action<string> KTRestorePurchaseFailed;
#pragma warning restore CS0067

    public static KTInApp SharedController()
    {
        return shared ??= new KTInApp();
    }

    // Without a store the product list and both flags change nothing.
    public void InitializeInApps(string[] productIds, string[] names, bool flagA, bool flagB)
    {
    }

    public void Purchase(string productId, string userName)
    {
        KTPurchaseFailed?.Invoke(productId + ": " + NoStore);
    }

    public void RestorePurchases()
    {
        KTRestorePurchaseFailed?.Invoke(NoStore);
    }
}

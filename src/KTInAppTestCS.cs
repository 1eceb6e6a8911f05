/*
 * Test harness for KTInApp. It draws four IMGUI buttons for purchases and restore. One second
 * after enable, it registers product ids and subscribes handlers that only print the results.
 * OnDisable unsubscribes those handlers.
 */
using UnityEngine;
using System.Collections;

public class KTInAppTestCS : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
    }
    
    void OnGUI()
    {
        // Buttons are 100×50 pixels, stacked at x 100 with y values 100, 200, 300 and 400.
        if(GUI.Button(new Rect(100,100,100,50), "Remove Ads"))
        {
            KTInApp.SharedController().Purchase("com.example.game.removeads", null);
        }
        
        if(GUI.Button(new Rect(100,200,100,50), "1200 KT"))
        {
            // This purchase passes a second argument, where the other purchases pass null.
            KTInApp.SharedController().Purchase("com.example.game.1200KTions", "testusername");
        }
        
        if(GUI.Button(new Rect(100,300,100,50), "Restore"))
        {
            KTInApp.SharedController().RestorePurchases();
        }
        
        if(GUI.Button(new Rect(100,400,100,50), "550 KT"))
        {
            KTInApp.SharedController().Purchase("com.example.game.550KTions", null);
        }
    }

    void OnEnable()
    {
        // Setup runs again on every enable, so ids are registered and handlers subscribed on each
        // enable.
        StartCoroutine(SetupInAppIds());
    }

    void OnDisable()
    {
        // Removing the handlers balances the += done in SetupInAppIds, so re-enabling does not
        // leave doubled handlers.
        KTInApp.SharedController().KTPurchaseSuccessful -= PurchaseSuccessful;
        KTInApp.SharedController().KTPurchaseFailed -= PurchaseFailed;

        KTInApp.SharedController().KTRestorePurchaseSuccessful -= RestoreSuccessful;
        KTInApp.SharedController().KTRestorePurchaseFailed -= RestoreFailed;
    }
    
    IEnumerator SetupInAppIds()
    {
        // Registration is delayed by one scaled second after enable.
        yield return new WaitForSeconds(1);

        // The ids here and the names below are paired by index, so both arrays must stay the same
        // length and order.
        string[] inappIds = new string[]{"com.example.game.removeads", "com.example.game.1200KTions", "com.example.game.200KTions", "com.example.game.weapon2",
        "com.example.game.550KTions"};
        
        string[] names = new string[]{"Remove Ads", "1200 KTions", "200 KTions", "Weapon 2",
            "550 KTions"};
        
        KTInApp.SharedController().InitializeInApps(inappIds, names, true, true);

        // Handlers are attached only after InitializeInApps has been called.
        KTInApp.SharedController().KTPurchaseSuccessful += PurchaseSuccessful;
        KTInApp.SharedController().KTPurchaseFailed += PurchaseFailed;
        KTInApp.SharedController().KTRestorePurchaseSuccessful += RestoreSuccessful;
        KTInApp.SharedController().KTRestorePurchaseFailed += RestoreFailed;
    }

    void PurchaseSuccessful(string productId)
    {
        // Like the other handlers, this one only logs the result; no reward or state is applied.
        print("purchase success of " + productId);
    }

    void PurchaseFailed(string error)
    {
        print("purchase failed with error " + error);
    }
    
    void RestoreFailed(string error)
    {
        print("restore failed with error " + error);
    }
    
    void RestoreSuccessful(string productId)
    {
        print("restore success of " + productId);
    }
}

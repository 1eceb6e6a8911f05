/*
 * Home panel buttons. The open methods hand off to PopupManager popups, and OpenStore opens a
 * store page built from Application.identifier. The remove-ads hook runs on Start, on every enable
 * and whenever a Buy_RemoveAds_Successful event arrives.
 */
using UnityEngine;
using ObserverPattern;
public class MainMenuHome : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The listener is registered once in Start; OnEnable repeats the purchased check each time
        // the panel is shown again.
        this.RegisterListener(EventID.Buy_RemoveAds_Successful, (param) => BuyRemoveAdsSuccessful());
        if (GameData.IsPurchasedRemoveAds)
        {
            BuyRemoveAdsSuccessful();

        }
    }

    void OnEnable()
    {
        if (GameData.IsPurchasedRemoveAds)
        {
            BuyRemoveAdsSuccessful();
        }
    }

    void BuyRemoveAdsSuccessful()
    {
    }


	public void OpenSettingPopup ()
	{
        PopupManager.Instance.OpenPopuSetting();
		
	}
	
	public void OpenExitPopup ()
	{
        PopupManager.Instance.OpenPopupExitGame();
        
    }
	
	public void OpenRemovesAdsPopup ()
	{
		
        PopupManager.Instance.OpenPopupRemoveAds();
	}
	
	public void OpenStore ()
	{
        SoundManager.PlaySound("CLICK", true);
		Application.OpenURL("market://details?id=" + Application.identifier);
	}
	

	
	public void QuitGame ()
	{
        PopupManager.Instance.OpenPopupExitGame();
		
	}
	
}

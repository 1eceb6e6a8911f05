/*
 * Static helper that gets the current Android activity from UnityPlayer and, if one exists, calls
 * its Java method named "s".
 */
using UnityEngine;

public class NativeAds : MonoBehaviour {
	 static AndroidJavaObject getCurrentActivity ()
	 {
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	 }
 
	public static void display ()
	 {
	   AndroidJavaObject activity = getCurrentActivity();  
	   if(activity != null)
	   {
		   activity.Call("s");
	   }

	 }
}

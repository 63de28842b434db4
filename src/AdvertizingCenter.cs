using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AdvertizingCenter : MonoBehaviour
{
	
	private static AdvertizingCenter defaultCenter;
		
	private AdDisplayer adDisplayer;
	
	private bool adsRunning = false;
	
	public String config = "http://ads.example/config/ads.xml";
		
	private String url = String.Empty;
	
	private bool forceDefault = false;
	
	public Hashtable[] addHash;
	
	private HashArray addList = new HashArray();
	
	public String defaultType = String.Empty;
	public String defaultUrl = "itms-apps://itunes.com/apps/examplestudio";
	
		
	public String targetType = String.Empty;
	public String targetUrl = "itms-apps://itunes.com/apps/examplestudio";
	
	private bool addActive = false;
	
	private bool needRequest = true;
	
	public Material targetMaterial;
	public Texture defaultTexture;
	
	private bool localActive = false;
	
	
	private int gatherCount = 0;
	
	private bool requestedMob = false;
	private bool mobView = false;
	private bool mobHidden = false;
	
	/// <summary>
	/// 
	/// </summary>
	/// <returns>
	/// A <see cref="AdvertizingCenter"/>
	/// </returns>
	public static AdvertizingCenter DefaultCenter ()
	{
		
		if (!AdvertizingCenter.defaultCenter) {
			GameObject go = new GameObject ("Advertising Center");
			defaultCenter = (AdvertizingCenter)go.AddComponent (typeof(AdvertizingCenter));
			UnityEngine.Object.DontDestroyOnLoad (go);
			
		}
		
		return defaultCenter;
		
	}
	
	
	public virtual void startAds ()
	{
		
		if (!adsRunning) {

			if (adDisplayer == null) {

				GameObject addDisplayPrefab = (GameObject)Resources.Load ("adDisplayer");
				GameObject go = (GameObject)Instantiate (addDisplayPrefab, addDisplayPrefab.transform.position, addDisplayPrefab.transform.rotation);
				adDisplayer = (AdDisplayer)go.GetComponent (typeof(AdDisplayer));
			}
			
			
			adsRunning = true;
			StartCoroutine (gatherWebInfo ());
			
			drawAdToScreen ();
			
		}
		
	
	}
	
	public virtual void stopAds ()
	{
		
		if (adsRunning) {
			RemoveAd ();
			adDisplayer.hideFull ();
			adsRunning = false;
		}
		adsRunning = false;
		
	}
	
	public virtual void goLocalAd ()
	{
		
		if (adsRunning) {
			
			if (targetUrl != String.Empty) {
				
				switch (targetType) {
				case "iad":
					
					
					break;
				case "direct":
					Application.OpenURL (targetUrl);
					break;
				case "web":
					
#if UNITY_IPHONE
					EtceteraBinding.showWebPage (targetUrl);
#endif
					break;
				default:
					//defaults to this.
					
#if UNITY_IPHONE
					EtceteraBinding.showWebPage (targetUrl);
#endif
					break;
				}
			}
		
		}
		
	}
	
	
	// The coroutine starts here
	public virtual IEnumerator gatherWebInfo ()
	{
		// Start a download of the given URL
		var dataurl = new WWW (config);
		
		// Wait for download to complete
		yield return dataurl;
		
		
		if ((dataurl.error != null) || (adsRunning == false)) {
			Debug.Log ("error " + dataurl.error);
			forceDefault = true;
			
		} else {
			forceDefault = false;
			
			Debug.Log ("returned text " + dataurl.text);
			
			XMLParser parser = new XMLParser ();
			addHash = parser.ParseString (dataurl.text);
			
			addList.Clear ();
			
			
			foreach (Hashtable node in addHash) {
				if (node != null) {
				
					
					
					
					if (node ["name"] == null) {
					
						
						if ((node ["url"] != null) && (node ["image"] != null) && (node ["view"] != null)) {
							Debug.Log ("input data :" + (node ["url"] as String) + (node ["image"] as String) + (node ["view"] as String));
							addList.Add (new ImageRequestDetails (node ["url"] as String, node ["image"] as String, node ["view"] as String));	
						}
		
						
						
					} else {
	
						
						PlayerPrefs.SetString ("localOrder", node ["order"] as String);
						PlayerPrefs.SetString ("iAdProfile", node ["name"] as String);
						int freq = 0;
						freq = UnityBuiltins.parseInt (node ["freq"] as String);
						
						
						
						PlayerPrefs.SetInt ("locFreq", freq);
						
						int ifreq = 0;
						ifreq = UnityBuiltins.parseInt (node ["ifreq"] as String);
						PlayerPrefs.SetInt ("iAdFreq", ifreq);
						
						float interval = UnityBuiltins.parseFloat (node ["interval"] as String);
						PlayerPrefs.SetInt ("iAdInterval", (int)interval);
						
						Debug.Log (node ["name"]);
						
					}
				
				}
			}
	
		
		}
	}
	
	public virtual String getNextServer (String adServer, int freq, int ifreq)
	{
		
		Debug.Log ("get next");
	
		String returnAD = adServer;
		
		if (adServer == "local") {
			returnAD = "iAd";	
			if (ifreq <= 0) returnAD = "local";
		} else if (adServer == "iAd") {
			returnAD = "local";
			if (freq <= 0) returnAD = "iAd";
		} else returnAD = "local";
		
	
		return returnAD;
	}
	
	public virtual void drawAdToScreen ()
	{
		
		if (addActive)
			RemoveAd ();
		
		if (!addActive) {
			if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable) {
				if (forceDefault == false) {
					if (adsRunning) {
						// Decide which control to use for this request
						
						int lastADShow = PlayerPrefs.GetInt ("lastAdshow", 1);
						int locFreq = PlayerPrefs.GetInt ("locFreq", 0);
						int iAdFreq = PlayerPrefs.GetInt ("iAdFreq", 0);
		
						
						String currentAdServer = PlayerPrefs.GetString ("adServerSupply", "local");
		
						Debug.Log ("ad server " + currentAdServer + " " + locFreq + " " + iAdFreq + " " + lastADShow);
						
						switch (currentAdServer) {
						case "local":
						if (lastADShow >= locFreq) {
								lastADShow = 1;
													
								currentAdServer = getNextServer (currentAdServer, locFreq, iAdFreq);
								PlayerPrefs.SetString ("adServerSupply", currentAdServer);
						} else
								lastADShow = lastADShow + 1;
							break;
						case "iAd":
						if (lastADShow >= iAdFreq) {
								lastADShow = 1;
						
								currentAdServer = getNextServer (currentAdServer, locFreq, iAdFreq);
								PlayerPrefs.SetString ("adServerSupply", currentAdServer);
						} else
								lastADShow = lastADShow + 1;
							break;
						default:
						if (lastADShow >= locFreq) {
								lastADShow = 1;
					
								currentAdServer = getNextServer (currentAdServer, locFreq, iAdFreq);
								PlayerPrefs.SetString ("adServerSupply", currentAdServer);
						} else
								lastADShow = lastADShow + 1;
							break;
						
						}
						PlayerPrefs.SetInt ("lastAdshow", lastADShow);
						
						switch (currentAdServer) {
						
						case "iAd":
						if (iAdFreq > 0) {
								forceOrientation ();
						
								Debug.Log ("create iAd");
								targetType = "iad";
								AdBinding.createAdBanner (false);
						}
							break;
						case "local":
						if (locFreq > 0)
								showFakeAdd ();
							break;
						}
					}
				}
			}
		}
	
		addActive = true;
		Invoke ("reDrawAd", PlayerPrefs.GetInt ("iAdInterval", 30));
	
	}
	
	
	public virtual void forceOrientation ()
	{
	
	}
	
	public virtual void reDrawAd ()
	{
		drawAdToScreen ();
	}
	
	public virtual void enableAds ()
	{
	
		if (!addActive)
			reDrawAd ();

	}

	public virtual void disableAds ()
	{
		if (addActive) {
			RemoveAd ();
			showFakeAdd ();
		}
	}
	
	public virtual void RemoveAd ()
	{
		if (addActive) {
			CancelInvoke ("reDrawAd");
			localActive = false;
			adDisplayer.StartCoroutine (adDisplayer.hideMe ());
			addActive = false;
			AdBinding.destroyAdBanner ();
		}
		
	}
	
	public virtual void showFakeAdd ()
	{
		
		localActive = true;
		
		Debug.Log ("show fake");
		
		StartCoroutine (loadAd ());
		
	}
	
	public virtual void displayLocalAd ()
	{
		
		if (localActive == true) {
		}
	}
	
	// The coroutine starts here
	public virtual IEnumerator loadAd ()
	{
		
			
		if (addList.length > 0) {
			
			
			string orderStyle = PlayerPrefs.GetString ("localOrder", "order");
			int localOrderNumber = PlayerPrefs.GetInt ("localOrderNumber", 0);
			
			int leng = addList.length;
			int rnd = UnityEngine.Random.Range (0, leng);
			int entryIndex = 0;
			switch (orderStyle) {
				
			case "order":
				if (localOrderNumber >= leng)
					localOrderNumber = 0;
				entryIndex = localOrderNumber;
				localOrderNumber = localOrderNumber + 1;
					
				PlayerPrefs.SetInt ("localOrderNumber", localOrderNumber);
					
				break;
			case "random":
				if (rnd >= leng)
					rnd = 0;
					
				entryIndex = rnd;
				
				break;
				
			default:
				
				break;
			}

				
			
			ImageRequestDetails entry = addList.Get (entryIndex) as ImageRequestDetails;
			
			targetUrl = entry.url;
			targetType = entry.view;
		  
			
			Debug.Log ("load image " + entry.image);

            
			// Start a download of the given URL
			Debug.Log ("requesting " + entry.image + " " + entry.url + " " + entry.view);
			var www = new WWW (entry.image);
		
			// Wait for download to complete
			yield return www;
			
			
			if ((www.error != null) || (adsRunning == false)) {
				Debug.Log (www.error);
				forceDefault = true;
			} else {
			
				
				adDisplayer.mat.mainTexture = www.texture;
				adDisplayer.showMe ();
			
			}
			
		}
	}
	
		
	public virtual void Main ()
	{
	}
	
	
	
	
}

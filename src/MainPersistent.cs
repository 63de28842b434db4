/*
 * Starts the game from an object that persists across scene loads. Start sets up the environment
 * and chooses Unity quality settings from the antialiasing value. It then attaches the Android
 * billing and utility managers as children, registers the device identifier as the TapjoyManager
 * user id, and loads the destination scene three seconds later. goMain schedules a shop version
 * check two seconds after that load. Each time the app resumes, CheckPurchases posts the device id
 * to a purchase server and adds any returned coin count through ShopCenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MainPersistent : MonoBehaviour
{
   
    public static bool usingGC ;


    public string destination;

    public string rateId;



    public MainPersistent()
    {
        destination = "FirstScreenMainGame";
        rateId = "YOUR_APP_ID";
    }

    static MainPersistent()
    {
        
    }

    public virtual void goMain()
    {

        
		Application.LoadLevel(destination);

        // The Invoke timer lives on this component, and DontDestroyOnLoad keeps it alive, so the
        // check still fires after the level changes.
        Invoke("checkVersion", 2);

    }


    public virtual void checkVersion()
    {
        ShopVersion.GetInstance().checkVersion();
    }


    public virtual void Start()
    {
        // Without this, the scene load in goMain would destroy the object and its pending Invoke
        // calls.
        DontDestroyOnLoad(this);


        EnvironmentCenter.DefaultCenter().setUpEnvironment();

        // set display quality for android devices

        int antiAliasing = QualityController.DefaultController().getAntialiasing();
        // An antialiasing value of zero or below selects the Fast level with anisotropic filtering
        // off. Any positive value selects Good.
        if (antiAliasing <= 0)
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
            QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        }
        else QualitySettings.currentLevel = QualityLevel.Good;


        GameObject iabManager = new GameObject("IABAndroidManager");
        iabManager.transform.parent = this.transform;
        iabManager.AddComponent(typeof(IABAndroidManager));

        GameObject etceteraManager = new GameObject("EtceteraAndroidManager");
        etceteraManager.transform.parent = this.transform;
        etceteraManager.AddComponent(typeof(EtceteraAndroidManager));

        TapjoyManager.GetInstance().setUserId(iPhoneSettings.uniqueIdentifier);

        AndroidPurchaseManager.GetInstance();
        Invoke("goMain", 3);
    }

    public virtual void OnApplicationPause(bool isPause)
    {
        // The check runs only on resume (isPause false), never when the app is going into pause.
        if (!isPause) StartCoroutine(CheckPurchases());
    }

    public virtual IEnumerator CheckPurchases()
    {
        WWWForm form = new WWWForm();

        form.AddField("user_id", iPhoneSettings.uniqueIdentifier);
        form.AddField("game_id", 2);

        WWW getWWW = new WWW("https://www.purchases.example/mobile/currency/purchase_get2.php", form);

        yield return getWWW;

        // The flag is reset only when the request succeeds. A network error leaves it as it was
        // and only logs.
        if (string.IsNullOrEmpty(getWWW.error))
        {
            PlayerPrefs.SetInt("isCheckPurchases", 0);

            // The body is expected to be "error", "none" or an integer. int.Parse throws on any
            // other text, which ends the coroutine before coins are added.
            if (getWWW.text != "error" && getWWW.text != "none")
            {
                int earned = int.Parse(getWWW.text);

                // addCoins plays a sound, stores the new total and posts a coin display update.
                ShopCenter.DefaultCenter().addCoins(earned);

                EtceteraAndroid.showAlert("Congratulations",
                        "You've earned " + earned + " coins!", "Awesome!");
            }
        }
        else
        {
            Debug.Log("error:" + getWWW.error);
        }
    }
}

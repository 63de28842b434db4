/*
 * Grants a one-time coin bonus for each shop version. A lazily created, persistent checker
 * compares the stored _currentShopVersion (default -1) with the newest version, 2. If the stored
 * value is older, it stores 2, shows an alert and adds 5000 coins through ShopCenter. The checker
 * object then destroys itself either way.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShopVersion : MonoBehaviour
{
	
    static private ShopVersion instance;

    public static ShopVersion GetInstance()
    {

		
        if (!instance)
        {
			GameObject checkerObject = new GameObject("Shop Version Checker");
            instance = checkerObject.AddComponent(typeof(ShopVersion)) as ShopVersion;

            DontDestroyOnLoad(checkerObject);
        }
        return instance;
		
    }


    public virtual void checkVersion()
    {

        int curVersion = PlayerPrefs.GetInt("_currentShopVersion", -1);

        int newest = 2;
        int prize = 5000;



        Debug.Log("current version == " + curVersion + " prize :" + prize + " " + newest);
        // On the first run -1 < 2, so the bonus is paid. Later runs read 2 and skip it.
        if (curVersion < newest)
        {
            PlayerPrefs.SetInt("_currentShopVersion", newest);

            EtceteraAndroid.showAlert(
                      "Bonus Coins!",
                      "Thank you for playing Dune Rider. Here is an extra " + prize + " coins to spend on stuff!",
                      "Awesome!");

            ShopCenter.DefaultCenter().addCoins(prize);

            // The checker waits 2 seconds after paying a bonus and 1 second otherwise.
            Destroy(this.gameObject, 2);

        }
        else Destroy(this.gameObject, 1);
    }

}

using System;
using UnityEngine;

[Serializable]
public class CoinDisplayNumber : MonoBehaviour
{
    public TextDisplay coinDisplay;
    public GameObject particle;
    public CoinDisplayNumber()
    {
    }

    public virtual void Start()
    {
        int startCoin = ShopCenter.DefaultCenter().currentCoins();
        updateCoinDisplay(startCoin);
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUpdateCoinDisplay");
    }

    public virtual void OnUpdateCoinDisplay()
    {
        int updatedCoins = ShopCenter.DefaultCenter().currentCoins();
        if (particle != null)
        {
            GameObject texPos = (GameObject)Instantiate(particle, transform.position, transform.rotation);
            Destroy(texPos, 3);
        }
        updateCoinDisplay(updatedCoins);
    }

    public virtual void updateCoinDisplay(int str)
    {
        if (coinDisplay != null) coinDisplay.DrawText(string.Empty + str.ToString("n0"));
    }
}

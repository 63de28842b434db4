/*
 * Shows ShopCenter's coin total in a TextDisplay, on Start and on each OnUpdateCoinDisplay
 * notification. An update also spawns the optional particle effect, which is destroyed after three
 * seconds.
 */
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
            GameObject particleInstance = (GameObject)Instantiate(particle, transform.position, transform.rotation);
            Destroy(particleInstance, 3);
        }
        updateCoinDisplay(updatedCoins);
    }

    public virtual void updateCoinDisplay(int coins)
    {
        // Format "n0" adds group separators and no decimals, e.g. 12345 becomes 12,345 in an
        // English culture.
        if (coinDisplay != null) coinDisplay.DrawText(coins.ToString("n0"));
    }
}

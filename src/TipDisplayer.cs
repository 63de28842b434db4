/*
 * Shows a random tip from tips only when SceneHopper's last scene change used an explicit delay.
 * An empty tips array shows nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class TipDisplayer : MonoBehaviour
{
   public string[] tips;
    public TextDisplay display ;

    public virtual void Start()
    {
        if (tips.Length > 0 && SceneHopper.DefaultCenter().showTip() )
        {
            // The integer overload of Random.Range excludes its maximum, so the index stays within
            // tips.
            int index = UnityEngine.Random.Range(0, tips.Length);
            display.DrawText(tips[index]);
        }

        
    }
}

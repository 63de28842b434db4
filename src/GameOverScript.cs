/*
 * Shows the last run's score and the stored best score, reading both from player prefs with 0 as
 * the default and drawing them as text.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class GameOverScript : UnityEngine.MonoBehaviour
{
    public TextDisplay scoreDisplay;

    public TextDisplay bestScoreDisplay;

    public GameOverScript()
    {
    }

    public virtual void Start()    {
        int score = UnityEngine.PlayerPrefs.GetInt("_gameFinalScore", 0);
        this.scoreDisplay.DrawText(RuntimeServices.op_Addition(String.Empty , score));
        int bestScore = UnityEngine.PlayerPrefs.GetInt("_gameBestScore", 0);
        this.bestScoreDisplay.DrawText(RuntimeServices.op_Addition(String.Empty , bestScore));
    }
}

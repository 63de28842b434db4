/*
 * Moves between scenes by way of a loading scene. QueueNextScene records the target and the
 * current scene name, then loads the loading scene; a helper there calls TimeToGo, which loads the
 * recorded target after a delay. A single instance is kept across loads through DefaultCenter or
 * Awake. Whether a delay was queued also tells tip displays whether to show a tip.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneHopper : MonoBehaviour
{
   
    static SceneHopper defaultCenter;

    float myDelay;
    bool useDelay;
	
	public string lastSceneSelected;
	public string nextScene;
	public string loadingScreen;

	public static SceneHopper DefaultCenter()
    {

         if (!defaultCenter)
        {
            GameObject insObject = new GameObject ("Scene Hopper");
            defaultCenter = insObject.AddComponent(typeof(SceneHopper)) as SceneHopper;
            DontDestroyOnLoad(insObject);

        }
        return defaultCenter;
    }

    public SceneHopper()
    {
        myDelay = 0.4f;
		lastSceneSelected = "DuneRiderSplash";
        nextScene = "FirstLoadScene";
        loadingScreen = "LoadingScene";
    }

    public virtual void Awake()
    {
        if (defaultCenter == null)
        {
            defaultCenter = this;

            DontDestroyOnLoad(this.gameObject);

        }
    }


     public virtual void QueueNextScene(string scene, float delay)
    {
        // The one-argument overload clears useDelay, so the flag and the delay must be set after
        // this call, not before.
        QueueNextScene(scene);
        useDelay = true;
        myDelay = delay;
    }

    public virtual bool showTip()
    {
        return useDelay;
    }

    public virtual void QueueNextScene(string scene)
    {
        useDelay = false;
		nextScene = scene;

        lastSceneSelected = Application.loadedLevelName;
		
		Debug.Log("scene hopper " + nextScene + " " + lastSceneSelected + " " + loadingScreen + " " + Application.loadedLevelName);
		Application.LoadLevel(loadingScreen);
    }

    public virtual void TimeToGo()
    {
        Debug.Log("time to go");
        // With no queued delay the wait is a fixed 0.4 s. For example, QueueNextScene("X", 2)
        // makes the wait 2 s.
        if (useDelay) Invoke("GoSelected", myDelay);
        else Invoke("GoSelected", 0.4f);

    }

    public virtual void GoSelected()
    {
        Debug.Log("go get it " + nextScene);

        Application.LoadLevel(nextScene);

    }
}

/*
 * When the app resumes from a pause and the saved "hasOver12" preference is "yes", adds one to the
 * saved "askRR" counter, which starts from 0 if unset.
 */
using UnityEngine;

[System.Serializable]
public class MaintainMusic : MonoBehaviour {
	public AudioSource myMusic;
	private float currentMusicTime;
	
	public virtual void OnApplicationPause( bool pauseStatus ) {
		if (pauseStatus) return;
		if (PlayerPrefs.GetString("hasOver12", "no") == "yes")
		{	
			int oldValue = PlayerPrefs.GetInt("askRR", 0);
			int newValue = oldValue + 1;
			PlayerPrefs.SetInt("askRR", newValue);
		}

	}
}

/*
 * Plays one of three assigned AudioSources: one for spending, one for gaining money and one for a
 * larger gain.
 */
using UnityEngine;

[System.Serializable]
public class MoneySoundBoard : MonoBehaviour {
	public AudioSource spendSound;
	public AudioSource gainMoney;
	public AudioSource buyGainSound;
	
	public virtual void playSpendSound(){
		spendSound.Play();
	}
	public virtual void playGainSound(){
		gainMoney.Play();
	}
	public virtual void playBigGainSound(){
		buyGainSound.Play();
	}
			public virtual void Main(){}
}

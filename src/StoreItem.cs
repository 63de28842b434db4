/*
 * A serializable store entry. syncSettings marks it unlocked when either price is zero or oneHit
 * is set. Otherwise it reads id+"_isUnlocked" from PlayerPrefs, where any value but "false" counts
 * as unlocked.
 */
using UnityEngine;

[System.Serializable]
public class StoreItem{

	public string id="";
	public int pointPrice=0;
	public int tierPrice=0;
	public string descriptionName="";
	public bool isUnlocked=false;
	public bool oneHit=true;
	public bool increment=false;
	public string incrId="";
	
	public virtual void syncSettings(){
		
		if(pointPrice==0||tierPrice==0||oneHit==true){
			isUnlocked=true;
		
		}
		else{
			this.isUnlocked=(PlayerPrefs.GetString(id+"_isUnlocked","false"))=="false"?false:true;
		}
		
	}
}

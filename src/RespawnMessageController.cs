/*
 * Shows a message by enabling a renderer for six seconds; this object's own renderer is used if
 * none is assigned. showMessage cancels any pending hide, so a repeat call restarts the full six
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class RespawnMessageController : MonoBehaviour {
	public Renderer rend;
	// Use this for initialization
	public virtual void Start () {
		if(rend==null){
			rend=(Renderer)this.gameObject.GetComponent(typeof(Renderer));
		}
		rend.enabled=false;
	
	}
	
	public virtual void showMessage(){
		CancelInvoke("hideMessage");
		rend.enabled=true;
		Invoke("hideMessage",6);
	}
	
	public virtual void hideMessage(){
		
		rend.enabled=false;
	
	}
	
			public virtual void Main(){}
}

using UnityEngine;

[System.Serializable]
public class RequestStoreinfo : MonoBehaviour {

	// Use this for initialization
	public virtual void Awake () {
	}
	
	
			public virtual void Main(){}
}

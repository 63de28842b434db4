/*
 * Loads an interface prefab from Resources and puts it under this object's transform when the
 * component starts. It then posts an OnResourceLoaded notification with the payload "interface",
 * so listeners learn the interface exists.
 */
using System;
using System.Resources;
using UnityEngine;

[Serializable]
public class GameInterfaceProxy : MonoBehaviour
{
	
   public string prefabName ;

	public GameInterfaceProxy()
    {
		prefabName = "gamecomponents/_GameInstructions_Asset";
    }

	public virtual void Start()
    {
		LoadObjects();
    }

    public virtual void LoadObjects()
    {

		string objectName = prefabName;
		
		DisplayQuality quality = QualityController.DefaultController().getQuality();
        if (quality == DisplayQuality.LOW)
        {
			// On LOW display quality the same path with a "_low" suffix is loaded, giving
			// gamecomponents/_GameInstructions_Asset_low.
			objectName += "_low";
        }
			Debug.Log("start interface load");
			GameObject mainGCObject = GameObject.Instantiate(Resources.Load(objectName)) as GameObject ;
			// Parenting makes the instance move with this proxy and be destroyed along with it.
			mainGCObject.transform.parent = this.transform;
			
			NotificationCenter.DefaultCenter().PostNotification(this.gameObject, "OnResourceLoaded", "interface");


    }
}

/*
 * Shows chosen objects through a separate camera by moving their renderers onto layer 12 and
 * placing that camera at the main camera's pose. The static helpers find or create a single
 * _IsolationCamera object and record each isolated object as an IsolationObject in isolationBin.
 * They then switch on the camera and this object's own child renderers. ResetIsolation restores
 * the recorded layers, empties the bin and switches the camera and renderers off again.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IsolationCamera : MonoBehaviour
{
    public Camera targetCamera;

    private Transform targetTransform;

    public Camera isolationCamera;

    private int isolationLayer;

    public HashArray isolationBin;

    public IsolationCamera()
    {
        this.isolationBin = new HashArray();
    }

    public virtual void Start()
    {
        this.isolationLayer = 12;
        // When no camera is assigned, the main camera is looked up first by the object name
        // _MainCamera and then by the MainCamera tag.
        if (this.targetCamera == null)
        {
            this.findMainCamera();
        }
        this.targetTransform = this.targetCamera.transform;
        // Start leaves the isolation camera and this object's child renderers off until
        // activateCamera is called.
        this.isolationCamera.enabled = false;
        Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            Renderer renderer = componentsInChildren[i] as Renderer;
            renderer.enabled = false;
        }
    }

    public virtual void findMainCamera()
    {
        GameObject cameraObject = GameObject.Find("_MainCamera");
        if (cameraObject == null)
        {
            cameraObject = GameObject.FindWithTag("MainCamera");
        }
        if (cameraObject != null)
        {
            this.targetCamera = (cameraObject.GetComponent(typeof(Camera)) as Camera);
        }
    }

    public virtual void activateCamera()
    {
        if (!this.isolationCamera.enabled)
        {
            // The pose is copied only when the camera turns on, so later movement of the main
            // camera is not followed while isolation is active.
            this.isolationCamera.transform.position = this.targetTransform.position;
            this.isolationCamera.transform.rotation = this.targetTransform.rotation;
            this.isolationCamera.enabled = true;
            Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                Renderer renderer = componentsInChildren[i] as Renderer;
                renderer.enabled = true;
            }
        }
    }

    public virtual void deActivateCamera()
    {
        if (this.isolationCamera.enabled)
        {
            this.isolationCamera.enabled = false;
            Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Renderer), true);
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                Renderer renderer = componentsInChildren[i] as Renderer;
                renderer.enabled = false;
            }
        }
    }

    public virtual void resetIsolation()
    {
        if (this.isolationBin.length > 0)
        {
            int length = this.isolationBin.length;
            // Runs from the last entry to the first, so RemoveAt never shifts an unvisited entry
            // and the earliest record restores last. If an object with its own renderer was
            // isolated twice, the second record saw layer 12 as its former layer, but the first
            // record, applied afterwards, puts back the original.
            for (int i = length - 1; i >= 0; i--)
            {
                IsolationObject isolationObject = this.isolationBin.Get(i) as IsolationObject;
                isolationObject.resetlayer();
                isolationObject.destroy();
                this.isolationBin.RemoveAt(i);
            }
            this.isolationBin.Clear();
        }
    }

    public virtual void isolateObject(GameObject go)
    {
        IsolationObject isolationObject = new IsolationObject();
        isolationObject.isolate(go, this.isolationLayer);
        this.isolationBin.Add(isolationObject);
    }

    public static void ActivateIsolation()
    {
        IsolationCamera instance = IsolationCamera.isoCamera();
        instance.activateCamera();
    }

    public static void IsolateGameObject(GameObject go)
    {
        IsolationCamera instance = IsolationCamera.isoCamera();
        instance.isolateObject(go);
        // Activation is skipped when the camera is already on, so repeated isolation calls keep
        // the first camera pose.
        instance.activateCamera();
    }

    public static void IsolateGroup(GameObject[] goList)
    {
        IsolationCamera instance = IsolationCamera.isoCamera();
        // Null entries are skipped, and the camera is switched on even when no entry was isolated.
        for (int i = 0; i < goList.Length; i++)
        {
            GameObject go = goList[i];
            if (go != null)
            {
                instance.isolateObject(go);
            }
        }
        instance.activateCamera();
    }

    public static void ResetIsolation()
    {
        IsolationCamera instance = IsolationCamera.isoCamera();
        instance.resetIsolation();
        instance.deActivateCamera();
    }

    public static IsolationCamera isoCamera()
    {
        // Looks up the object by name so that one shared _IsolationCamera object serves each
        // static call. A new object is created when none exists, and the component is added if the
        // found object lacks it.
        GameObject cameraObject = GameObject.Find("_IsolationCamera");
        if (cameraObject == null)
        {
            cameraObject = new GameObject("_IsolationCamera");
            cameraObject.AddComponent(typeof(IsolationCamera));
        }
        IsolationCamera instance = cameraObject.GetComponent(typeof(IsolationCamera)) as IsolationCamera;
        if (instance == null)
        {
            instance = (cameraObject.AddComponent(typeof(IsolationCamera)) as IsolationCamera);
        }
        return instance;
    }

    public virtual void Main()
    {
    }
}

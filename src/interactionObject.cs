/*
 * An empty MonoBehaviour: it declares no fields and does nothing.
 */
using System;

[Serializable]
public class interactionObject : UnityEngine.MonoBehaviour
{
    public interactionObject()
    {
    }

    public virtual void Main()
    {
    }
}

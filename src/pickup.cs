/*
 * When a collider tagged Player enters, spawns the starburst at the pickup and moves the pickup to
 * a random spot at height 0.7, with x and z each between -50 and 49.
 */
using System;
using UnityEngine;

[Serializable]
public class pickup : MonoBehaviour
{
    public UnityEngine.Transform starburst;

    public pickup()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Player"))
        {
            UnityEngine.Object.Instantiate(this.starburst, this.transform.position, UnityEngine.Quaternion.identity);
            this.transform.position = new UnityEngine.Vector3(UnityEngine.Random.Range(-50, 50), 0.7f, UnityEngine.Random.Range(-50, 50));
            UnityEngine.MonoBehaviour.print("face");
        }
    }
}

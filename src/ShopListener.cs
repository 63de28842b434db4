using UnityEngine;

/// <summary>
/// Type of ShopCenter's listener field, which nothing sets or reads.
/// </summary>
[System.Serializable]
public class ShopListener : MonoBehaviour {
}

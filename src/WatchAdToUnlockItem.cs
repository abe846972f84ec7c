using UnityEngine;

/// <summary>
/// Marks the watch-ad unlock panel of an item; the garage hides it when it changes tab.
/// </summary>
public class WatchAdToUnlockItem : MonoBehaviour
{
}

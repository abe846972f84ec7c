using UnityEngine;

/// <summary>
/// Marks a parking area on the minimap; removed once its passenger has got on or off.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
}

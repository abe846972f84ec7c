using UnityEngine;

/// <summary>
/// The driving control layouts; the one saved as CtrlType is shown.
/// </summary>
public class CtrlChoose : MonoBehaviour
{
	public GameObject[] yess;
}

using UnityEngine;

/// <summary>
/// The goods a level carries and how many of them are still aboard.
/// </summary>
public class GoodTriger : MonoBehaviour
{
	public GameObject[] goods;
	public int totleGoods;
}

/*
 * Cycles the object's material through half-strength red, green and yellow, 0.3 s each, looping
 * forever.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{	
	Material mat;
	Sequence s;

	void Start ()
	{
		// Reading .material creates a per-renderer copy, which OnDestroy destroys along with the
		// tween.
		mat = GetComponent<Renderer>().material;
		s = DOTween.Sequence ();
		s.Append (mat.DOColor (Color.red / 2, 0.3f));
		s.Append (mat.DOColor (Color.green / 2, 0.3f));
		s.Append (mat.DOColor (Color.yellow / 2, 0.3f));
		s.SetLoops (-1).SetEase (Ease.Linear);
	}

	void OnDestroy ()
	{
		s.Kill ();
		Destroy (mat);
	}
}

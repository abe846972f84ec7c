/*
 * Plays the assigned click clip from an AudioSource added in Start each time a pointer press, not
 * a release, lands on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 按钮音效绑定
/// </summary>
public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    private AudioSource source;

    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        source.Play();
    }
}

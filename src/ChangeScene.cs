using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Scene change after a pause for the transition.
/// </summary>
public class ChangeScene
{
    // The delay runs in real time, so it also ends while the game is paused.
    public static void StartChange(string scene, float time)
    {
        DOVirtual.DelayedCall(time, delegate { SceneManager.LoadScene(scene); }, true);
    }
}

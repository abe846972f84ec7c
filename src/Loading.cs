using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene; the loading screen between is art only.
/// </summary>
public class Loading
{
    public static void LoadScene(string scene, string loadingScene = "Loading")
    {
        SceneManager.LoadScene(scene);
    }
}

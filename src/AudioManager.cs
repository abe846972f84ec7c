/// <summary>
/// The game's UI sounds, played through MasterAudio.
/// </summary>
public static class AudioManager
{
    public static void PlayClickBtn()
    {
        MasterAudio.PlaySound("Click");
    }
}

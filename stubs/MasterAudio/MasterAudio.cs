// Stand-in for the Master Audio package's MasterAudio: no sound output, it says what plays.
using UnityEngine;

public class MasterAudio
{
    public static void PlaySound(string sound)
    {
        Debug.Log("MasterAudio: sound " + sound);
    }

    public static void StartPlaylist(string playlist)
    {
        Debug.Log("MasterAudio: playlist " + playlist);
    }

    public static void StopAllPlaylists()
    {
        Debug.Log("MasterAudio: playlists stopped");
    }
}

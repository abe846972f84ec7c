// The host: plays Unity's part. Starts in the Cover scene and runs the commands read from standard input.
using System;

public static class Program
{
    public static int Main()
    {
        Host.Setup();
        UnityEngine.Random.InitState(Environment.TickCount);
        string line;
        while ((line = Console.ReadLine()) != null) Host.Execute(line);
        return 0;
    }
}

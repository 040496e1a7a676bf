// Stand-in for Futile's sound manager: there is no audio, so it prints what it plays.
using System;

public static class FSoundManager
{
	public static void PlayMusic(string resourceName, float volume = 1f)
	{
		Console.WriteLine("Music: " + resourceName + " (volume " + volume + ")");
	}

	public static void PlaySound(string resourceName, float volume = 1f)
	{
		Console.WriteLine("Sound: " + resourceName + " (volume " + volume + ")");
	}

	public static void StopMusic()
	{
		Console.WriteLine("Music stopped");
	}
}

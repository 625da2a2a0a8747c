// Stand-in for the Audio Toolkit (sound is a device): prints what would sound.
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController Instance { get; } = new AudioController();

	public static void Play(string name) => Engine.Print("sound " + name);
	public static void Stop(string name) => Engine.Print("sound stop " + name);
	public static void PlayMusic(string name) => Engine.Print("music " + name);
	public static void StopMusic(float fadeOut) => Engine.Print("music stop");
	public static void PauseAll(float fadeOut) => Engine.Print("audio paused");
	public static void UnpauseAll(float fadeIn) => Engine.Print("audio resumed");
}

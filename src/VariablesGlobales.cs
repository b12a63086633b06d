/// <summary>
/// Session-wide values shared between scenes.
/// </summary>
public static class VariablesGlobales {
	public static int playsCount;
	public static int watchedVideos;
	public static bool musicEnabled = true;
	public static bool soundEnabled = true;
	public static int idioma;
}

// Stand-in for EncryptedPlayerPrefs: the game only sets its keys.
public static class EncryptedPlayerPrefs
{
	public static string[] keys;
}

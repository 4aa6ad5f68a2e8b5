/*
 * Reads and writes the game's progress and settings in PlayerPrefs, one key per value, through one
 * static method per read or write. Most setters overwrite the stored value, but SetCash adds to
 * it. A key never written reads 0, or an empty string for the name. Some values can only be
 * written through this class; GetAdsPurchased and SetAdsPurchased use the key ShowAds, which
 * differs from their own name.
 */
using UnityEngine;

/// <summary>
/// The game's store of progress and settings, one PlayerPrefs key per value. Flags use 3 for yes;
/// a value never set reads 0, and the name "".
/// </summary>
public static class PlayerPrefsManager {

	/// <summary>
	/// FirstRun is 0 until something stores another value, so a fresh install can be told apart
	/// this way.
	/// </summary>
	public static int GetFirstRun () {
		return PlayerPrefs.GetInt ("FirstRun");
	}

	public static void SetFirstRun (int value) {
		PlayerPrefs.SetInt ("FirstRun", value);
	}

	public static int GetAmbientSound () {
		return PlayerPrefs.GetInt ("AmbientSound");
	}

	public static void SetAmbientSound (int value) {
		PlayerPrefs.SetInt ("AmbientSound", value);
	}

	public static int GetAmbientMusic () {
		return PlayerPrefs.GetInt ("AmbientMusic");
	}

	public static void SetAmbientMusic (int value) {
		PlayerPrefs.SetInt ("AmbientMusic", value);
	}

	/// <summary>
	/// Flags of this class, like this one, use 3 for yes; any other value, 0 included, counts as
	/// not set.
	/// </summary>
	public static int GetIsPlayerNameSet () {
		return PlayerPrefs.GetInt ("IsPlayerNameSet");
	}

	public static void SetIsPlayerNameSet (int value) {
		PlayerPrefs.SetInt ("IsPlayerNameSet", value);
	}

	/// <summary>
	/// Story one progress as a level number; 0 when never set.
	/// </summary>
	public static int GetLevelsOfStory_One () {
		return PlayerPrefs.GetInt ("LevelsOfStory_One");
	}

	public static void SetLevelsOfStory_One (int value) {
		PlayerPrefs.SetInt ("LevelsOfStory_One", value);
	}

	public static int GetCurrentLevelOfStoryOne () {
		return PlayerPrefs.GetInt ("CurrentLevelOfStoryOne");
	}

	public static void SetCurrentLevelOfStoryOne (int value) {
		PlayerPrefs.SetInt ("CurrentLevelOfStoryOne", value);
	}

	public static int GetCurrentlySelectedPlayer () {
		return PlayerPrefs.GetInt ("CurrentlySelectedPlayer");
	}

	public static void SetCurrentlySelectedPlayer (int value) {
		PlayerPrefs.SetInt ("CurrentlySelectedPlayer", value);
	}

	public static int GetHaveIAP () {
		return PlayerPrefs.GetInt ("HaveIAP");
	}

	public static void SetHaveIAP (int value) {
		PlayerPrefs.SetInt ("HaveIAP", value);
	}

	public static int GetUnlockAllLevels () {
		return PlayerPrefs.GetInt ("UnlockAllLevels");
	}

	public static void SetUnlockAllLevels (int value) {
		PlayerPrefs.SetInt ("UnlockAllLevels", value);
	}

	public static int GetRateGame () {
		return PlayerPrefs.GetInt ("RateGame");
	}

	public static void SetRateGame (int value) {
		PlayerPrefs.SetInt ("RateGame", value);
	}

	public static int GetResolution () {
		return PlayerPrefs.GetInt ("Resolution");
	}

	public static void SetResolution (int value) {
		PlayerPrefs.SetInt ("Resolution", value);
	}

	public static void SetAmbientColor (int value) {
		PlayerPrefs.SetInt ("AmbientColor", value);
	}

	public static void SetLevelsOfStory_Two (int value) {
		PlayerPrefs.SetInt ("LevelsOfStory_Two", value);
	}

	public static void SetStory (int value) {
		PlayerPrefs.SetInt ("Story", value);
	}

	public static void SetQuality (int value) {
		PlayerPrefs.SetInt ("Quality", value);
	}

	public static void SetGDPRValue (int value) {
		PlayerPrefs.SetInt ("GDPRValue", value);
	}

	public static void SetIsGDPRSet (int value) {
		PlayerPrefs.SetInt ("IsGDPRSet", value);
	}

	public static string GetPlayerName () {
		return PlayerPrefs.GetString ("PlayerName");
	}

	public static void SetPlayerName (string value) {
		PlayerPrefs.SetString ("PlayerName", value);
	}

	public static int GetCash () {
		return PlayerPrefs.GetInt ("Cash");
	}

	/// <summary>
	/// Adds the amount to the wallet: first-run money, a level's reward and free coins all add up.
	/// </summary>
	public static void SetCash (int amount) {
		// Reads the stored amount first and writes back the sum: 100 stored plus SetCash(200)
		// leaves 300, and a negative amount takes money away.
		PlayerPrefs.SetInt ("Cash", GetCash () + amount);
	}

	/// <summary>
	/// Kept under "ShowAds", the key that GameStateManager and LevelSelect read directly: 3 stops
	/// the interstitials.
	/// </summary>
	public static int GetAdsPurchased () {
		// The key differs from the method name, so code that reads "ShowAds" directly sees the
		// same value.
		return PlayerPrefs.GetInt ("ShowAds");
	}

	public static void SetAdsPurchased (int value) {
		PlayerPrefs.SetInt ("ShowAds", value);
	}

	public static void SetUnlockPlayer (int id, int value) {
		// One key per player id: id 2 is stored under UnlockPlayer2.
		PlayerPrefs.SetInt ("UnlockPlayer" + id, value);
	}

	public static void DeleteAllData () {
		// Clears every PlayerPrefs key, including those written outside this class, so every
		// getter reads 0 or an empty string afterwards.
		PlayerPrefs.DeleteAll ();
	}
}

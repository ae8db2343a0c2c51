/*
 * Keeps the coin total in PlayerPrefs under Coins; an unset key reads 0.
 */
using UnityEngine;

public static class PlayerStats {

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}
}

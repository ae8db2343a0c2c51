/*
 * Holds whether the race plays or stops; an unset field means Play.
 */
using UnityEngine;

public class RaceManager : MonoBehaviour {

	public enum PlayMode
	{
		Play,
		Stop,
	}

	public PlayMode playMode;
}

/*
 * Pays coins for airborne stunts. Each frame it tracks held pitch-input flips and jump length
 * while the race is not stopped, adds coins to PlayerStats.Coins and raises the static StuntEvent
 * with the stunt type and amount. Flip state resets on landing or on a switch of input direction.
 */
using UnityEngine;

public class Stunts : MonoBehaviour {

	private bool prevInAir = false;
	private bool prevInAirJump = false;
	
	//frontflip and backflip
	private Quaternion current;
	private Quaternion previous;
	private float rotationSum;
	private int flipCount = 0;
	
	//jump
	private float startJumpDistance;
	private float currentJumpDistance;
	private float jumpDistance;
	
	private float minJumpRewardDistance = 10f;
	
	public enum StuntType
	{
	    Backflip,
	    Frontflip,
		Jump,
	}
	
	private StuntType currentStunt;
	private StuntType prevStunt;
	
	private CarController carController;
	
	private RaceManager raceManager;
	
	private CurrentRaceStats currentRaceStats;
	
	public delegate void StuntEventHandler(StuntEventArgs e);
	/// <summary>
	/// Static, so subscribers hear stunts from every Stunts instance; it is null-checked before
	/// each raise.
	/// </summary>
	public static event StuntEventHandler StuntEvent;
	
	void Start()
	{
		carController = GetComponent<CarController>();
		raceManager = GameObject.Find("GM").GetComponent<RaceManager>();
		currentRaceStats = GameObject.Find("GM").GetComponent<CurrentRaceStats>();
		
		ResetStunts();
		ResetJump();
	}
	
	void Update()
	{
		FlipsUpdate();
		JumpUpdate();
	}
	
	void JumpUpdate()
	{
		if(raceManager.playMode == RaceManager.PlayMode.Stop) return;
		
		if(prevInAirJump != carController.IsInAir())
		{
			// Takeoff or landing restarts the distance samples, but jumpDistance survives landing
			// so CheckJumpReward can pay it.
			ResetJump();
		}
		prevInAirJump = carController.IsInAir();
		
		if(carController.IsInAir())
		{
			CheckJump();
		}
		else
		{
			CheckJumpReward();
		}
	}
	
	void FlipsUpdate()
	{
		// Landing or stopping clears the flip counter and rotation, so flip rewards only grow within one
		// airtime.
		if(!carController.IsInAir() || raceManager.playMode == RaceManager.PlayMode.Stop)
		{
			ResetStunts();
			return;
		}
			
		if(prevInAir != carController.IsInAir())
		{
			ResetStunts();
		}
		prevInAir = carController.IsInAir();
			
		if(carController.InputGetAxis("Vertical") != 0)
		{
			// Positive input means backflip, negative frontflip. current follows the rotation only
			// while input is held, so rotating without input adds nothing to the sum.
			currentStunt = (carController.InputGetAxis("Vertical") > 0) ? StuntType.Backflip : StuntType.Frontflip;
			current = transform.rotation;
		}	
		
		if(currentStunt != prevStunt)
		{
			ResetStunts();
		}
		else
		{
			CheckFlip();
		}
			
		prevStunt = currentStunt;
		previous = current;		
	}
	
	void ResetStunts()
	{
		prevInAir = carController.IsInAir();
		current = transform.rotation;
		previous = transform.rotation;	
		rotationSum = 0f;
		flipCount = 0;
	}
	
	void ResetJump()
	{
		prevInAirJump = carController.IsInAir();
		currentJumpDistance = 0;
		startJumpDistance = 0;
	}
 
	void CheckFlip()
	{
	    // Adds this frame's rotation in degrees. Reaching 360 pays one flip and drops any excess,
	    // e.g. a sum of 365 restarts at 0.
	    rotationSum += Quaternion.Angle(current, previous);
 		Debug.Log(rotationSum);
	    if (rotationSum >= 360f)
		{
	        rotationSum = 0f;
		    flipCount++;
			int coins = GetFlipReward();
			PlayerStats.Coins += coins;
			
			if(StuntEvent!=null)
				StuntEvent(new StuntEventArgs(currentStunt, coins));
		}
	}
	
	void CheckJump()
	{
		// Zero marks an unset start, so the first airborne sample becomes the takeoff distance.
		if(startJumpDistance == 0)
			startJumpDistance = currentRaceStats.Distance();
		
		currentJumpDistance = currentRaceStats.Distance();
		jumpDistance = currentJumpDistance - startJumpDistance;
	}
	
	void CheckJumpReward()
	{
		// Jumps under 10 keep jumpDistance until the next airtime overwrites it. Paid jumps clear
		// it, so each landing pays once.
		if(jumpDistance >= minJumpRewardDistance)
		{
			int coins = GetJumpReward(jumpDistance);
			
			PlayerStats.Coins += coins;
			
			if(StuntEvent!=null)
				StuntEvent(new StuntEventArgs(StuntType.Jump, coins));
			
			jumpDistance = 0;
		}
	}
	
	int GetJumpReward(float jumpDistance)
	{
		// Distance is truncated to tens, e.g. 25 gives 2; the 10 minimum makes this at least 1.
		return (int)Helper.GeometricSeries(2, 2, (int)(jumpDistance/10));
	}
	
	int GetFlipReward()
	{
		// flipCount rises with each flip in one airtime, so later flips pass larger counts.
		return (int)Helper.GeometricSeries(5, 3, flipCount);
	}
}

public class StuntEventArgs
{
	public StuntEventArgs(Stunts.StuntType stuntTypeValue, int coinsAmount)
	{
		StuntType = stuntTypeValue;
		Coins = coinsAmount;
	}
	
	public int Coins { get; private set; }
	public Stunts.StuntType StuntType { get; private set; }
}

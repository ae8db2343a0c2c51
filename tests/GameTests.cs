/*
 * xUnit tests that drive the car through scripted frames and check stunt events, coins, stunt
 * labels, the rating dialog and the result animator. xUnit builds a new instance for each test, so
 * the constructor first clears the static scene and the saved prefs, then builds the race objects
 * and adds each StuntEvent to a list. Fly sets wheel contact and Vertical input, then steps frames
 * of 0.1 s. Earned joins the recorded events into text for the asserts. pitch and the event list
 * carry over between the Fly calls of one test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	GameObject car;
	WheelCollider wheel;
	RaceManager raceManager;
	List<StuntEventArgs> stunts = new();
	float pitch;

	public GameTests()
	{
		// Clearing the scene stops objects from an earlier test getting Step calls, and DeleteAll
		// makes coins start at 0.
		GameObject.NewScene();
		PlayerPrefs.DeleteAll();
		GameObject gm = new GameObject("GM");
		raceManager = gm.AddComponent<RaceManager>();
		car = new GameObject("Car");
		// Set before the first Step, because CurrentRaceStats reads car.position in Start.
		gm.AddComponent<CurrentRaceStats>().car = car.transform;
		wheel = car.AddComponent<WheelCollider>();
		car.AddComponent<CarController>().wheels = new[] { wheel };
		car.AddComponent<Stunts>();
		Stunts.StuntEvent += stunts.Add;
	}

	// Each frame the car moves speed units and turns 30 degrees a unit of Vertical input.
	void Fly(int frames, bool grounded, float vertical, float speed)
	{
		wheel.isGrounded = grounded;
		Input.axes["Vertical"] = vertical;
		for(int i = 0; i < frames; i++)
		{
			pitch -= 30f * vertical;
			car.transform.rotation = Quaternion.Euler(pitch, 0f, 0f);
			car.transform.position.z += speed;
			GameObject.Step(0.1f);
		}
	}

	string Earned()
	{
		return string.Join(",", stunts.Select(e => e.StuntType + " " + e.Coins));
	}

	[Fact]
	public void FlipsEarnGrowingCoinsWithinOneAirtime()
	{
		Fly(1, true, 0f, 0f);
		// 28 frames at Vertical 1 turn the car 840 degrees in one airtime.
		Fly(28, false, 1f, 0f);
		Fly(1, true, 0f, 0f);
		Fly(15, false, -1f, 0f);
		Assert.Equal("Backflip 5,Backflip 20,Frontflip 5", Earned());
		// 5 + 20 + 5 from the three expected events.
		Assert.Equal(30, PlayerStats.Coins);
	}

	[Fact]
	public void PartialFlipsAndStoppedRacesEarnNothing()
	{
		// Switching direction mid-air discards the partial rotation.
		Fly(1, true, 0f, 0f);
		// 9 frames turn 270 degrees one way, then 8 frames turn 240 degrees back.
		Fly(9, false, 1f, 0f);
		Fly(8, false, -1f, 0f);
		// A partial flip does not carry over into the next airtime.
		Fly(1, true, 0f, 0f);
		// 6 frames turn 180 degrees before the race is stopped.
		Fly(6, false, -1f, 0f);
		// After Stop, an 840-degree turn and a landing are expected to pay nothing.
		raceManager.playMode = RaceManager.PlayMode.Stop;
		Fly(28, false, 1f, 1f);
		Fly(1, true, 0f, 1f);
		Assert.Equal("", Earned());
	}

	[Fact]
	public void JumpEarnsTwoCoinsATierOnlyFromTenUnits()
	{
		Fly(1, true, 0f, 1f);
		// At speed 1 this airtime covers 10 units and the later one 26; only one Jump of 6 is
		// expected.
		Fly(10, false, 0f, 1f);
		Fly(1, true, 0f, 1f);
		Fly(26, false, 0f, 1f);
		Fly(1, true, 0f, 1f);
		Assert.Equal("Jump 6", Earned());
	}

	[Fact]
	public void StuntLabelsShowLocalizedCoinsForTheirTime()
	{
		UIStunts ui = new GameObject("UI").AddComponent<UIStunts>();
		ui.backflip = new GameObject("B").AddComponent<Text>();
		ui.frontflip = new GameObject("F").AddComponent<Text>();
		ui.jump = new GameObject("J").AddComponent<Text>();
		Fly(1, true, 0f, 0f);
		// Vertical 3 turns 90 degrees a frame, so 11 frames give 990 degrees.
		Fly(11, false, 3f, 0f);
		Assert.Equal("Backflip! +20 coins", ui.backflip.text);
		Assert.True(ui.backflip.gameObject.activeSelf);
		Assert.False(ui.frontflip.gameObject.activeSelf || ui.jump.gameObject.activeSelf);
		// Two backflips stack to 4 s; a jump adds time only when under 1 s remains.
		Fly(25, false, 0f, 0f);
		Assert.True(ui.backflip.gameObject.activeSelf);
		Fly(1, true, 0f, 0f);
		// Speed 2 over 6 frames covers 12 units.
		Fly(6, false, 0f, 2f);
		Fly(1, true, 0f, 0f);
		Fly(6, false, 0f, 2f);
		// 15 grounded frames last 1.5 s, after which both labels are expected to be hidden.
		Fly(15, true, 0f, 0f);
		Assert.Equal("Backflip 5,Backflip 20,Jump 2,Jump 2", Earned());
		Assert.False(ui.backflip.gameObject.activeSelf || ui.jump.gameObject.activeSelf);
	}

	[Fact]
	public void RatingDialogReturnsAfterRemindButNotAfterDecline()
	{
		RatePopup popup = new GameObject("RatePopup").AddComponent<RatePopup>();
		popup.Init();
		// Current is non-null only if Init opened a dialog.
		AndroidRateUsPopUp.Current.Press(AndroidDialogResult.REMIND);
		popup.Init();
		AndroidRateUsPopUp.Current.Press(AndroidDialogResult.DECLINED);
		popup.Init();
		Assert.Null(AndroidRateUsPopUp.Current);
	}

	[Fact]
	public void DisablingResultPanelRestartsItsAnimators()
	{
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<ResultAnimation>();
		Animator animator = new GameObject("Text").AddComponent<Animator>();
		animator.transform.parent = panel.transform;
		// A nonzero time lets the asserts see the reset to 0.
		animator.normalizedTime = 0.5f;
		// Sends OnDisable to the panel's components and to those of its active children.
		panel.SetActive(false);
		Assert.Equal("ResultText", animator.state);
		Assert.Equal(0f, animator.normalizedTime);
	}
}

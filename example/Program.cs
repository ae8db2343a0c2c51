// The start: builds the race scene and runs its frames as a player would drive.
using UnityEngine;
using UnityEngine.UI;

GameObject gm = new GameObject("GM");
RaceManager raceManager = gm.AddComponent<RaceManager>();
CurrentRaceStats raceStats = gm.AddComponent<CurrentRaceStats>();

GameObject car = new GameObject("Car");
WheelCollider wheel = car.AddComponent<WheelCollider>();
car.AddComponent<CarController>().wheels = new WheelCollider[] { wheel };
car.AddComponent<Stunts>();
// CurrentRaceStats reads car.position in Start, which runs on the first GameObject.Step, so car
// must be set before any Drive call.
raceStats.car = car.transform;

GameObject ui = new GameObject("UI");
UIStunts uiStunts = ui.AddComponent<UIStunts>();
Text[] labels = new Text[3];
for(int i = 0; i < 3; i++)
{
	// Label i takes the name of StuntType value i, and the stunt log looks labels up by
	// (int)StuntType, so the backflip, frontflip, jump order below must follow that enum.
	GameObject label = new GameObject(((Stunts.StuntType)i).ToString());
	label.transform.parent = ui.transform;
	labels[i] = label.AddComponent<Text>();
}
uiStunts.backflip = labels[0];
uiStunts.frontflip = labels[1];
uiStunts.jump = labels[2];

GameObject panel = new GameObject("ResultPanel");
// The panel is inactive before ResultAnimation is added, so AddComponent sends it no Awake or
// OnEnable; it first hears OnEnable when the panel is activated after the race.
panel.SetActive(false);
panel.AddComponent<ResultAnimation>();
Animator animator = new GameObject("ResultText").AddComponent<Animator>();
animator.transform.parent = panel.transform;

RatePopup ratePopup = new GameObject("RatePopup").AddComponent<RatePopup>();

Stunts.StuntEvent += e => Debug.Log(e.StuntType + ": " + e.Coins + " coins, label \"" + labels[(int)e.StuntType].text + "\", PlayerStats.Coins " + PlayerStats.Coins);

float pitch = 0f;
bool[] shown = new bool[3];

// Each frame the car moves a unit and turns 30 degrees a unit of Vertical input.
void Drive(int frames, bool grounded, float vertical)
{
	wheel.isGrounded = grounded;
	Input.axes["Vertical"] = vertical;
	for(int f = 0; f < frames; f++)
	{
		// pitch carries over between Drive calls; e.g. 14 frames at Vertical 1 lower it by 420
		// degrees, and 14 at -1 bring it back.
		pitch -= 30f * vertical;
		car.transform.position.z += 1f;
		car.transform.rotation = Quaternion.Euler(pitch, 0f, 0f);
		GameObject.Step(0.1f);
		for(int i = 0; i < 3; i++)
		{
			// The assignment flips shown[i] and yields the new value, so each visibility change is
			// logged exactly once.
			if(labels[i].gameObject.activeSelf != shown[i]) Debug.Log(labels[i].gameObject.name + " label " + ((shown[i] = !shown[i]) ? "shown" : "hidden"));
		}
	}
}

Drive(5, true, 0f);
Drive(14, false, 1f);
Drive(14, false, -1f);
Drive(25, true, 0f);

raceManager.playMode = RaceManager.PlayMode.Stop;
panel.SetActive(true);
Debug.Log("Animator: " + animator.state + " at " + animator.normalizedTime);

ratePopup.Init();
// ?. skips the answer when Init opened no dialog.
AndroidRateUsPopUp.Current?.Press(AndroidDialogResult.REMIND);
ratePopup.Init();
AndroidRateUsPopUp.Current?.Press(AndroidDialogResult.RATED);
ratePopup.Init();
// Only Create sets Current and Press clears it, so this tells whether the last Init opened a
// dialog.
Debug.Log(AndroidRateUsPopUp.Current == null ? "no rating dialog shown" : "rating dialog shown");

/*
 * Shows a localized coin-reward label for each stunt raised by Stunts.StuntEvent, then hides it
 * once its time runs out. Enabling subscribes the handler and disabling unsubscribes it. Each
 * stunt type has its own countdown: the handler adds display time and sets the label text, while
 * Update counts down by frame time and deactivates the label at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStunts : MonoBehaviour
{
	public Text backflip;

	public Text frontflip;

	public Text jump;

	private float backflipTimer;

	private float frontflipTimer;

	private float jumpTimer;

	private float showTime = 2f;

	private void OnEnable()
	{
		Stunts.StuntEvent += OnStunt;

	}

	private void OnDisable()
	{
		Stunts.StuntEvent -= OnStunt;

	}

	private void OnStunt(StuntEventArgs e)
	{
		Debug.Log("UISTUNTS REWARD " + e.Coins + " STUNT " + e.StuntType);
		Text text = null;
		switch (e.StuntType)
		{
		case Stunts.StuntType.Backflip:
			// Backflip time stacks, so two quick backflips show for about 4 seconds.
			backflipTimer += showTime;
			text = backflip;
			break;
		case Stunts.StuntType.Frontflip:
			frontflipTimer += showTime;
			text = frontflip;
			break;
		case Stunts.StuntType.Jump:
			// Jump time only grows while under 1 second remains, capping it near 3 seconds.
			if (jumpTimer < 1f)
			{
				jumpTimer += showTime;
			}
			text = jump;
			break;
		}
		// The key is "Race." plus the enum name, such as "Race.Jump", and the coin count fills its
		// first format slot.
		string textValue = SmartLocalization.LanguageManager.Instance.GetTextValue("Race." + e.StuntType);
		textValue = string.Format(textValue, e.Coins.ToString());
		// A stunt type no case matches leaves text null, and the resulting exception is logged
		// instead of thrown.
		try
		{
			text.text = textValue;
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex.ToString());
		}
	}

	private void Update()
	{
		if (backflipTimer > 0f)
		{
			backflip.gameObject.SetActive(true);
			// The timer may end slightly below zero; the next frame's else branch then hides the
			// label.
			backflipTimer -= Time.deltaTime;
		}
		else if (backflip.gameObject.activeSelf)
		{
			backflip.gameObject.SetActive(false);
		}
		if (frontflipTimer > 0f)
		{
			frontflip.gameObject.SetActive(true);
			frontflipTimer -= Time.deltaTime;
		}
		else if (frontflip.gameObject.activeSelf)
		{
			frontflip.gameObject.SetActive(false);
		}
		if (jumpTimer > 0f)
		{
			jump.gameObject.SetActive(true);
			jumpTimer -= Time.deltaTime;
		}
		else if (jump.gameObject.activeSelf)
		{
			jump.gameObject.SetActive(false);
		}
	}
}

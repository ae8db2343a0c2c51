/*
 * Offers a localized rate-the-app dialog: Init builds it from five localized strings and rateUrl,
 * and OnRatePopUpClose stores a final answer in PlayerPrefs so later Init calls skip it.
 */
using UnityEngine;
using SmartLocalization;

public class RatePopup : MonoBehaviour {	

	public string rateUrl = "market://details?id=com.example.pixyroute99";
	
	public void Init()
	{
		string title = LanguageManager.Instance.GetTextValue("RatePopup.Title");
	    string message = LanguageManager.Instance.GetTextValue("RatePopup.Message");
		string yes = LanguageManager.Instance.GetTextValue("RatePopup.Yes");
		string later = LanguageManager.Instance.GetTextValue("RatePopup.Later");
		string no = LanguageManager.Instance.GetTextValue("RatePopup.No");
		
		// Only the presence of this key matters; the stored value is never read.
		if(!PlayerPrefs.HasKey("NoRatePopup"))
		{		
			AndroidRateUsPopUp rateUsPopUp = AndroidRateUsPopUp.Create (title, message, rateUrl, yes, later, no);		
			rateUsPopUp.OnComplete+= OnRatePopUpClose;
		}
	}
	
	private void OnRatePopUpClose (AndroidDialogResult result) {		
		switch (result) {
		case AndroidDialogResult.RATED:
			Debug.Log ("RATED button pressed");
			PlayerPrefs.SetInt("NoRatePopup", 1);
			break;
		// REMIND leaves the key unset, so the next Init shows the dialog again.
		case AndroidDialogResult.REMIND:
			Debug.Log ("REMIND button pressed");
			break;
		case AndroidDialogResult.DECLINED:
			Debug.Log ("DECLINED button pressed");
			PlayerPrefs.SetInt("NoRatePopup", 1);
			break;			
		}
	}
}

// Stand-in for the Android rate-us dialog plug-in: prints the dialog; Press is the player's answer.
using System;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
	public static AndroidRateUsPopUp Current;
	public event Action<AndroidDialogResult> OnComplete;
	private string url;

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
	{
		Console.WriteLine("dialog: " + title + " | " + message + " | [" + yes + "] [" + later + "] [" + no + "]");
		Current = new AndroidRateUsPopUp { url = url };
		return Current;
	}

	public void Press(AndroidDialogResult result)
	{
		Current = null;
		if(result == AndroidDialogResult.RATED) Console.WriteLine("open " + url);
		OnComplete?.Invoke(result);
	}
}

// Stands in for the Etcetera Android plugin (EtceteraAndroid): an alert is printed instead of shown.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		EngineHost.Print("Alert: " + title + " | " + message + " | " + positiveButton);
	}
}

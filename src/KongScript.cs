using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bridges saved high scores to the portal's stats service; loaded scores are sent as stored, with
/// no local comparison.
/// </summary>
public class KongScript : MonoBehaviour {
	public GameObject kongObj; //the name of the game object the InitAPI is in. in our game the game object is named 'kongObj'
	// Use this for initialization
	void Start () {
		//this line initializes the API. it's passed the object and function that gets called OnKongregateAPILoaded (as a string because kong's API is in javascript)
		//the message you send will return back to that function and following that actually call the specified function if you need to call another init function
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){kongregateUnitySupport.initAPI('kongObj', 'onKongregateAPILoaded');};");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Called by name from the page once the portal API is ready, so renaming this method breaks
	/// the callback passed in Start.
	/// </summary>
	void onKongregateAPILoaded() { 
		// Sends every stat on load so scores saved before the API was ready still reach the
		// portal. A missing PlayerPrefs key reads as 0.
		Application.ExternalCall ("kongregate.stats.submit", "OverallHiScore", PlayerPrefs.GetInt ("Hi1"));
		Application.ExternalCall ("kongregate.stats.submit", "StartColorSetHiScore", PlayerPrefs.GetInt ("hiStart"));
		Application.ExternalCall ("kongregate.stats.submit", "PastelColorSetHiScore", PlayerPrefs.GetInt ("hiPastel"));
		Application.ExternalCall ("kongregate.stats.submit", "EarthColorSetHiScore", PlayerPrefs.GetInt ("hiEarth"));
		Application.ExternalCall ("kongregate.stats.submit", "VibrantColorSetHiScore", PlayerPrefs.GetInt ("hiVibrant"));
		Application.ExternalCall ("kongregate.stats.submit", "NeonColorSetHiScore", PlayerPrefs.GetInt ("hiNeon"));
		Application.ExternalCall ("kongregate.stats.submit", "ComplementaryColorSetHiScore", PlayerPrefs.GetInt ("hiComp"));
		Application.ExternalCall ("kongregate.stats.submit", "TetradicColorSetHiScore", PlayerPrefs.GetInt ("hiTet"));
		Application.ExternalCall ("kongregate.stats.submit", "JewelColorSetHiScore", PlayerPrefs.GetInt ("hiJewel"));
	}
	
	/// <summary>
	/// Static so game code can call it without a reference to this component. Only the overall best
	/// and the current colour set's best are sent.
	/// </summary>
	public static void submitScores ()
	{
		Application.ExternalCall ("kongregate.stats.submit", "OverallHiScore", PlayerPrefs.GetInt ("Hi1"));
		// Main.arrayInt picks the colour set, 1 to 8 in the same order as the load-time list; any
		// other value sends no set score.
		switch (Main.arrayInt) {
		case 1:
			Application.ExternalCall ("kongregate.stats.submit", "StartColorSetHiScore", PlayerPrefs.GetInt ("hiStart"));
			break;
		case 2:
			Application.ExternalCall ("kongregate.stats.submit", "PastelColorSetHiScore", PlayerPrefs.GetInt ("hiPastel"));
			break;
		case 3:
			Application.ExternalCall ("kongregate.stats.submit", "EarthColorSetHiScore", PlayerPrefs.GetInt ("hiEarth"));
			break;
		case 4:
			Application.ExternalCall ("kongregate.stats.submit", "VibrantColorSetHiScore", PlayerPrefs.GetInt ("hiVibrant"));
			break;
		case 5:
			Application.ExternalCall ("kongregate.stats.submit", "NeonColorSetHiScore", PlayerPrefs.GetInt ("hiNeon"));
			break;
		case 6:
			Application.ExternalCall ("kongregate.stats.submit", "ComplementaryColorSetHiScore", PlayerPrefs.GetInt ("hiComp"));
			break;
		case 7:
			Application.ExternalCall ("kongregate.stats.submit", "TetradicColorSetHiScore", PlayerPrefs.GetInt ("hiTet"));
			break;
		case 8:
			Application.ExternalCall ("kongregate.stats.submit", "JewelColorSetHiScore", PlayerPrefs.GetInt ("hiJewel"));
			break;
		}
	}
}

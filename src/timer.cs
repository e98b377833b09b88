/*
 * While Main reports play, counts a value down at a rate that rises with the banked score and
 * shows the rounded value as text. restartTimer adds whatever remains to score and refills the
 * value to 100.
 */
using UnityEngine;

public class timer : MonoBehaviour {

	public GameObject thingWithMain;
	private Main main;

	public float score;
	public float time;
	public float number = 10f;
	private float displayTime;

	void Start () 
	{
		time = 0;
		main = thingWithMain.GetComponent<Main> ();
	}

	void Update () 
	{
		if (main.inPlay == true)
		{

			if (score < 1000)
			{
				number = 10;
			}
			if (score > 1000)
			{
				number = 11;
			}
			if (score > 2000)
			{
				number = 12;
			}
			if (score > 3000)
			{
				number = 13;
			}
			if (score > 4000)
			{
				number = 14;
			}
			if (score > 5000)
			{
				number = 15;
			}
			if (score > 6000)
			{
				number = 16;
			}
			if (score > 7000)
			{
				number = 17;
			}
			if (score > 8000)
			{
				number = 18;
			}
			if (score > 9000)
			{
				number = 19;
			}
			if (score > 10000)
			{
				// Above 10000 the rate scales with score, for example 15000 gives 30 per second.
				number = (score/1000) * 2;
			}

			// The check comes before the subtraction, so time can end slightly below 0.
			if (time > 0)
			{
				time = time - Time.deltaTime * number;
			}

			displayTime = Mathf.Round (time);

			GetComponent<TextMesh> ().text = string.Format ("{000}", displayTime);

		}

	}

	public void restartTimer()
	{
		score = score + time;
		time = 100;
	}

	public void endTimer()
	{
		time = 0;
	}

}

/*
 * Cycles the title, high-score and game-over text colours and a particle start colour through red,
 * magenta, blue, cyan, green, yellow and back to red. The changeColor coroutine moves segment
 * index q forward every duration seconds and resets t. Update blends that segment's colour pair by
 * t each frame, tinting only texts whose static screen flag is set. After the sixth wait
 * startAgain restarts the loop.
 */
using UnityEngine;
using System.Collections;

public class colorSwap : MonoBehaviour {

	/// <summary>
	/// Seconds per colour segment and the divisor for t, so with 2.0 each blend takes about 2 s and
	/// a full loop about 12 s.
	/// </summary>
	public float duration = 2.0f;
	/// <summary>
	/// Current segment from 1 to 6 as set by changeColor; any other value hits the default case and
	/// leaves every colour unchanged.
	/// </summary>
	public int q = 1;
	public float t;
	/// <summary>
	/// Static so all instances and the camera script share one set of screen flags; several can be
	/// true at once and each true flag tints its text.
	/// </summary>
	public static bool atMain = true;
	public static bool atHiScore;
	public static bool atGameOver;
	private bool startAgain;
	private bool isStarted;

	private ParticleSystem ps;
	public GameObject thingWithPs;

	private TextMesh titleText;
	private TextMesh gameOverText;
	private TextMesh hiScoreText;

	public GameObject hiScore;
	public GameObject gameOver;

	void Start ()
	{
		StartCoroutine ("changeColor");
		ps = thingWithPs.GetComponent<ParticleSystem> ();

		titleText = GetComponent<TextMesh> ();
		gameOverText = gameOver.GetComponent<TextMesh> ();
		hiScoreText = hiScore.GetComponent<TextMesh> ();
	}

	void Update ()
	{
		// changeColor clears startAgain before its first yield, so the coroutine started here runs
		// once per loop rather than every frame.
		if (startAgain == true) 
		{
			StartCoroutine ("changeColor");
		}

		if (atMain == true && isStarted == false)
		{
			StartCoroutine ("changeColor");
		}


		switch (q) 
		{
			case 1:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.red, Color.magenta, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.red, Color.magenta, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.red, Color.magenta, t);
				}

				ps.startColor = Color.Lerp (Color.red, Color.magenta, t);

				// t stops growing near 1, holding the end colour until the coroutine moves to the
				// next segment; Color.Lerp clamps any small overshoot.
				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			case 2:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.magenta, Color.blue, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.magenta, Color.blue, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.magenta, Color.blue, t);
				}

				ps.startColor = Color.Lerp (Color.magenta, Color.blue, t);

				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			case 3:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.blue, Color.cyan, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.blue, Color.cyan, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.blue, Color.cyan, t);
				}

				ps.startColor = Color.Lerp (Color.blue, Color.cyan, t);

				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			case 4:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.cyan, Color.green, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.cyan, Color.green, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.cyan, Color.green, t);
				}

				ps.startColor = Color.Lerp (Color.cyan, Color.green, t);

				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			case 5:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.green, Color.yellow, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.green, Color.yellow, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.green, Color.yellow, t);
				}

				ps.startColor = Color.Lerp (Color.green, Color.yellow, t);

				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			case 6:

				if (atMain == true)
				{
					titleText.color = Color.Lerp (Color.yellow, Color.red, t);
				}
				if (atHiScore == true)
				{
					hiScoreText.color = Color.Lerp (Color.yellow, Color.red, t);
				}
				if (atGameOver == true)
				{
					gameOverText.color = Color.Lerp (Color.yellow, Color.red, t);
				}

				ps.startColor = Color.Lerp (Color.yellow, Color.red, t);

				if (t < 1)
				{
					t = t + Time.deltaTime / duration;
				}
				break;

			default:
				break;
		}

	}


	IEnumerator changeColor ()
	{
		startAgain = false;
		isStarted = true;

		// Each step sets the segment and resets t to 0, so the blend starts again from that
		// segment's first colour.
		q = 1;
		t = 0;
		yield return new WaitForSeconds (duration);
		q = 2;
		t = 0;
		yield return new WaitForSeconds (duration);
		q = 3;
		t = 0;
		yield return new WaitForSeconds (duration);
		q = 4;
		t = 0;
		yield return new WaitForSeconds (duration);
		q = 5;
		t = 0;
		yield return new WaitForSeconds (duration);
		q = 6;
		t = 0;
		yield return new WaitForSeconds (duration);

		startAgain = true;
	}
}

/*
 * Moves the menu camera by playing named clips on the Animation of Main's camera, and keeps
 * colorSwap's static screen flags in step so the visible screen's text is tinted. Each public
 * method is one transition; toHiScores also fills the high-score rows first. Start finds the
 * object named Colorama, so it must exist before any method runs.
 */
using UnityEngine;

public class otherCamMoves : MonoBehaviour {

	private Main main;
	private Animation camAnim;

	public GameObject hiSco1;
	public GameObject hiSco2;
	public GameObject hiSco3;
	public GameObject hiSco4;
	public GameObject hiSco5;

	public GameObject CurColSetHiScore;

	void Start () {
		main = GameObject.Find ("Colorama").GetComponent<Main>();
		camAnim = main.cam.GetComponent<Animation> ();
	}

	void Update () {
	
	}

	public void toHiScores()
	{
		// The format item {0000000000} is read as index 0, so the score prints without padding,
		// for example "1. 4200".
		hiSco1.GetComponent<TextMesh>().text = string.Format("1. {0000000000}", main.hi1);
		hiSco2.GetComponent<TextMesh>().text = string.Format("2. {0000000000}", main.hi2);
		hiSco3.GetComponent<TextMesh>().text = string.Format("3. {0000000000}", main.hi3);
		hiSco4.GetComponent<TextMesh>().text = string.Format("4. {0000000000}", main.hi4);
		hiSco5.GetComponent<TextMesh>().text = string.Format("5. {0000000000}", main.hi5);

		// Main.arrayInt picks the colour set whose best score is shown, 1 to 8 as set by
		// changeArrayInt; any other value leaves the previous text.
		switch (Main.arrayInt)
		{
			case 1:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiStartColSet);
				break;
			case 2:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiPastelColSet);
				break;
			case 3:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiEarthColSet);
				break;
			case 4:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiVibrantColSet);
				break;
			case 5:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiNeonColSet);
				break;
			case 6:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiCompColSet);
				break;
			case 7:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiTetradicColSet);
				break;
			case 8:
				CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + main.hiJewelColSet);
				break;
		}

		camAnim.Play ("toHighScores");
		colorSwap.atMain = false;
		colorSwap.atHiScore = true;
	}

	public void Credits()
	{
		camAnim.Play ("Credits");
		colorSwap.atMain = false;
	}
	public void CreditsB()
	{
		camAnim.Play ("CreditsB");
		colorSwap.atMain = true;
	}

	public void backFromHiScores()
	{
		camAnim.Play ("toMenuFromHiScores");
		colorSwap.atMain = true;
		colorSwap.atHiScore = false;
	}

	public void moveToShop()
	{
		camAnim.Play ("toShop1");
		colorSwap.atMain = false;
	}

	public void moveToMenuFromShop()
	{
		camAnim.Play ("backFromShop");
		colorSwap.atMain = true;
	}

	/// <summary>
	/// The how-to steps only move the camera and leave the colour flags as they are.
	/// </summary>
	public void how1()
	{
		camAnim.Play ("how1");
	}
	public void how2()
	{
		camAnim.Play ("how2");
	}
	public void how3()
	{
		camAnim.Play ("how3");
	}
	public void how4()
	{
		camAnim.Play ("how4");
	}
	public void backToMenuFromHow4()
	{
		camAnim.Play ("menuFromHow4");
		colorSwap.atMain = true;
	}

	/// <summary>
	/// Stored statically on Main, so the next toHiScores call reads this choice.
	/// </summary>
	public void changeArrayInt(int arr)
	{
		Main.arrayInt = arr;
	}
}

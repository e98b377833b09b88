/*
 * Shows the timer component's score, floored to a whole number, as this object's text every frame.
 */
using UnityEngine;

public class displayScore : MonoBehaviour {

	public GameObject textTimer;
	private timer timer;

	void Start () {
		timer = textTimer.GetComponent<timer> ();
	}

	// Update is called once per frame
	void Update () {
		GetComponent<TextMesh> ().text = string.Format("Score: {000}", (int)Mathf.Floor(timer.score));
	}
}

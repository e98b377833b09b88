/*
 * Highlights the palette button whose arr equals Main.arrayInt in red and shows every other one in
 * magenta, copying the cached ColorBlock struct back into the Button on each frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class buttonColChange : MonoBehaviour {

    public int arr;
    private Button button;
    private ColorBlock colors;

	// Use this for initialization
	void Start () {
        button = GetComponent<Button>();
        colors = button.colors;
	}
	
	// Update is called once per frame
	void Update () {
        if (Main.arrayInt == arr)
        {
            colors.normalColor = Color.red;
            button.colors = colors;
        }
        else
        {
            colors.normalColor = Color.magenta;
            button.colors = colors;
        }
	}
}

using UnityEngine;
using UnityEngine.UI;
public class buttonColChange : MonoBehaviour {

    public int arr;
    private Button B;
    private ColorBlock col;

	// Use this for initialization
	void Start () {
        B = GetComponent<Button>();
        col = B.colors;
	}
	
	// Update is called once per frame
	void Update () {
        // Highlights the button whose arr matches the selected palette, checked on every frame so
        // it follows changes made elsewhere.
        if (Main.arrayInt == arr)
        {
            col.normalColor = Color.red;
            B.colors = col;
        }
        else
        {
            col.normalColor = Color.magenta;
            B.colors = col;
        }
	}
}

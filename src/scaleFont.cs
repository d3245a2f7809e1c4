// Sets the font size relative to screen res.
// According to Unity docs, specifying a font size in the editor
// has no effect on the iOS platform. Thus, this script is needed.


using UnityEngine;

[ExecuteInEditMode]
public class scaleFont: MonoBehaviour {
    public Vector2 offset;
    // set ratio such that screenWidth / 'ratio' = font.size
    // smaller ratio = larger font
    public float ratio = 10.0f;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
    void Update () {
	
	}
    /// <summary>
    /// At 1080 px wide and ratio 10 the size is 108. The offset is a fraction of the screen, so 0.5
    /// is the centre.
    /// </summary>
    void OnGUI() {
        // compute font size scale based on width of screen
        float fontScale = Screen.width / ratio;
        // set font size for this GUIText
        guiText.fontSize = (int)fontScale;
        guiText.pixelOffset = new Vector2(offset.x * Screen.width, offset.y * Screen.height);
    }
}

using UnityEngine;

public class FPSDisplayScript : MonoBehaviour
{
	public UnityEngine.UI.Text fpsTextMesh;
	public UnityEngine.UI.Text versionText;
	private int timer = 0;
	// Use this for initialization
	void Start ()
	{
		versionText.text = Application.version;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Refreshes every 30 frames from that single frame's deltaTime, with no averaging. For
        // example, 0.0167 s gives 59 after truncation.
        if ((--timer) <= 0)
        {
            int fps = (int)(1/Time.deltaTime);
            this.fpsTextMesh.text = fps.ToString();
            timer = 30;
        }
	}
}

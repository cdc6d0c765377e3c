/*
 * One leaderboard row: Modify_Item writes the rank, name and score texts, shows or hides the row's
 * background line, and colours the line and the icon.
 */
using UnityEngine;

public class LeaderboardItem : MonoBehaviour {

    public UnityEngine.UI.Image line;    
    public UnityEngine.UI.Image icon;
    public UnityEngine.UI.Text itemName;
    public UnityEngine.UI.Text score;
    public UnityEngine.UI.Text rank;
    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Modify_Item(string _rank, string _name, string _score, int _icon, bool _highlight, bool _visible)
    {
        line.gameObject.SetActive(_visible);
      
        // Highlighted rows get a translucent green line (alpha 145 of 255); other rows get a
        // nearly clear white one (alpha 10).
        if (_highlight) 
            { line.color = new Color32(90, 156, 37, 145); }    
        else 
			{ line.color = new Color32(255, 255, 255, 10); }

        rank.text = _rank;
        itemName.text = _name;
        score.text = _score.ToString(); 
        
        // Icon codes 0 to 4 pick a tint; any other code keeps the icon's current colour.
        switch (_icon)
        {
            case 0: icon.color = new Color32(0, 192, 255, 255); break;        // blue
            case 1: icon.color = new Color32(146, 0, 255, 255); break;        // purple
            case 2: icon.color = new Color32(139, 255, 94, 255); break;       // green
            case 3: icon.color = new Color32(255, 184, 94, 255); break;       // orange
            case 4: icon.color = new Color32(103, 94, 109, 255); break;       // grey
        }
    }
}

/*
 * Shows a scrollable leaderboard of sample entries in a fixed set of row items. On each enable it
 * fills fifteen leaders, sorts them by score, ranks them and marks the player's row. It then picks
 * a window of rows around the player, writes that window into the items and fades the items in one
 * by one. Afterwards Update scrolls the window one row at a time, from the arrow keys or from the
 * public picker fields. offset is the first shown leader and bottomLimit the last.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class Leaderboard : MonoBehaviour {
	
	/// <summary>
	/// Plain record for one entry. Fill sets the raw data, while Rank and IsHighlighted are set
	/// later by Filter_Leaders_Array.
	/// </summary>
	public class Leader
	{
		string name;
		int score;
		int icon;
        int rank;
        bool isHighlighted;

        public bool IsHighlighted { get { return isHighlighted; } set { isHighlighted = value; } }
        public int Rank { get { return rank; } set { rank = value; } }
        public string Name { get { return name; } set { name = value; } }
        public int Score { get { return score; } set { score = value; } }
        public int Icon { get { return icon; } set { icon = value; } }
		
		public void Fill(string name, int score, int icon)
		{
			this.name = name;
			this.score = score;
			this.icon = icon;
		}		
	}
	
	Leader[] leaders;
	
	/// <summary>
	/// Name compared with each leader's name to find the row to highlight.
	/// </summary>
	private string PlayerName = "Tomas Reyhill";
    public LeaderboardItem[] items;      

    private int playerIndex;
    private int upperLimit;
    private int bottomLimit;       
    private int pointsOfExpansion;      // though this var we can define, how should be range expand

    private int offset;

    // DRAGGING VARS ///
    public Vector2 pointerPosition;
    public bool isPickerHit;
    public bool isPickerReleased;
    public bool isPickerStaying;
    
    private Vector2 startingPointOfTouch;

    void OnEnable()
    {
        Debug.Log("hello!");

		// Recreated on every enable, so ranks, highlight and scroll position start fresh each time
		// the board opens.
		leaders = new Leader[15];
		for (int i = 0; i < leaders.Length; i++)
		{
			leaders[i] = new Leader();			
		}
		
        leaders[0].Fill("Bramblefox",95,1);
        leaders[1].Fill("Oskar Lindqvist",1934,0);
        leaders[2].Fill("Tomas Reyhill",900,2);
        leaders[3].Fill("Quillmarsh",1150,0);
        leaders[4].Fill("Untitled89",11,3);

        leaders[5].Fill("Mountain dick",200,4);
        leaders[6].Fill("Evil Quillmarsh",1202,0);
        leaders[7].Fill("Pellorine",3004,2);
        leaders[8].Fill("Jonas Farthwick",55,0);
        leaders[9].Fill("Homer",1056,1);

        leaders[10].Fill("Alice",18,1);
        leaders[11].Fill("Greta Reyhill",98,2);
        leaders[12].Fill("Anselm",863,2);
        leaders[13].Fill("Dr.Watson",2,4);
        leaders[14].Fill("Peter Parker",46,0);

		Sort_Leaders_Array();
		Filter_Leaders_Array();
        Calculate_Range_Of_Leaders();
        Display_Leaders_Array();
      
        Hide_All_Items();
        StartCoroutine(SmoothFadeIn_Coroutine());
	}
		
	// Use this for initialization
	void Start () {	
		
	}	
	
	// Update is called once per frame
	void Update ()
    {
        if (isPickerHit)
        {
            startingPointOfTouch = pointerPosition;
        }
        if (isPickerStaying)
        {
            // Drag is measured as a fraction of screen height; each move past 5% scrolls one row
            // and restarts the measurement. Example: on a 1000-pixel screen, dragging from y 400
            // to 460 gives -0.06. Since screen y grows upward, this upward drag calls
            // Try_Move_Down.
            float offsetY = startingPointOfTouch.y / Screen.height;      
            float offsetYP = pointerPosition.y / Screen.height;
            
            float result = offsetY - offsetYP;          
                       
            // random distance of moving pointer
            if ( result < -0.05f)                                          
            {  
                Try_Move_Down();               
                startingPointOfTouch.y = pointerPosition.y;
            }
            if (result > 0.05f)
            {
                Try_Move_Up();
                startingPointOfTouch.y = pointerPosition.y;
            }
        }     


        //for PC////////////
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (bottomLimit < leaders.Length - 1)
            {
                offset++;
                bottomLimit++;                
            }           
            Display_Leaders_Array();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (offset > 0)
            {
                offset --;
                bottomLimit --;
            }
            Display_Leaders_Array();
        }
	}

    void Control()
    {

    }

    private void Sort_Leaders_Array()
    {
        // Negating the score gives a descending order; OrderBy is stable, so equal scores keep
        // their fill order.
        leaders = leaders.OrderBy(x => -x.Score).ToArray(); 
    }

    private void Filter_Leaders_Array()
    {
        for (int i = 0; i < leaders.Length; i++)
        {
            if (leaders[i].Name == PlayerName)
            {
                leaders[i].IsHighlighted = true;
                // If several names match, all of them are highlighted but the last match sets
                // playerIndex.
                playerIndex = i;
            }
            leaders[i].Rank = i + 1;
        }
    }

    /// <summary>
    /// Grows a window from the player's row, one row above and then one below per pass. It stops
    /// when the window holds items.Length rows or neither side can grow; pointsOfExpansion counts
    /// rows still to add, with the player's row already using one. Example: with 5 items and the
    /// player at index 10, pass one gives 9..11 and pass two 8..12, so offset becomes 8.
    /// </summary>
    private void Calculate_Range_Of_Leaders()
    {
        upperLimit = playerIndex;
        bottomLimit = playerIndex;            
        pointsOfExpansion = items.Length;

        while (pointsOfExpansion > 1)
        {
            bool isExpanded = false;
            if (upperLimit > 0)
            {
                upperLimit--;
                pointsOfExpansion--;
                isExpanded = true;
            }

            if (bottomLimit < leaders.Length - 1 && pointsOfExpansion > 1)
            {                
                bottomLimit++;                
                pointsOfExpansion--;
                isExpanded = true;
            }   
            
            if (!isExpanded)
            {
                break;
            }
        }

        offset = upperLimit;
    }

    private void Display_Leaders_Array()
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (i < leaders.Length)
            {
                // Item i shows leader i + offset, so changing offset alone slides the window.
                items[i].Modify_Item(leaders[i + offset].Rank.ToString(), leaders[i + offset].Name, leaders[i + offset].Score.ToString(), leaders[i + offset].Icon, leaders[i + offset].IsHighlighted, true);
            }
            else
            {
                items[i].Modify_Item(string.Empty, string.Empty, string.Empty, 0, false, false);
            }
        } 
    }

    /// <summary>
    /// offset and bottomLimit move together, which keeps the window size; at either end the call
    /// only redraws.
    /// </summary>
    private void Try_Move_Up()
    {
        if (offset > 0)
        {
            offset --;
            bottomLimit --;
        }
        Display_Leaders_Array();
    }

    private void Try_Move_Down()
    {
        if (bottomLimit < leaders.Length - 1)
        {
            offset++;
            bottomLimit++;
        }
        Display_Leaders_Array();
    }

    private void Hide_All_Items()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates one more item every 0.05 seconds, checked once per frame, so five items are all
    /// visible after about a quarter of a second.
    /// </summary>
    private IEnumerator SmoothFadeIn_Coroutine()
    {
        int i = 0;            
        float timer = 0.05f;
        while (i < items.Length)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = 0.05f;
                items[i ++].gameObject.SetActive(true);
            }

            yield return null;
        }

        Debug.Log("end");
    }
}

/*
 * One message banner. Show sets its text and target, and each frame Update moves it toward that
 * target. In self-removing mode it counts down two seconds and then deletes itself through
 * InfoService.
 */
using UnityEngine;

public class Informer : MonoBehaviour {

    public bool isEnabled;                                         
    public Vector2 positionOfDestination;
    public UnityEngine.UI.Text messageText;
    private bool isSelfKill;

    private float life = 2f;

    public void Show( string message, Vector3 destinationPosition,  bool SelfKill = false)
    {
        isEnabled = true;
        positionOfDestination = destinationPosition;
        messageText.text = message;
        isSelfKill = SelfKill;
    }

    public void Delete()
    {
	    Collector.InfoServiceComponent.CleanItem(this);
        Destroy(gameObject);
        // CleanItem runs before Destroy and Refresh runs after it, so the freed slot is emptied
        // before the other banners are re-packed.
        Collector.InfoServiceComponent.Refresh();
    }

    private void Moving()
    {
      if (isEnabled)
      {
          // Each frame this closes deltaTime*10 of the remaining gap, about 0.17 at 60 fps, so the
          // banner eases in.
          transform.position = Vector3.Lerp( transform.position, positionOfDestination, Time.deltaTime * 10);
      }            
    }
    private void Life()
    {
	   if (isSelfKill)
       {		   
          life -= Time.deltaTime;
          if (life < 0)
          {
             Delete();
          }             			 
       }    
    }

	// Use this for initialization
	void Start () 
	{	
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        Moving();
        Life();
	}
}

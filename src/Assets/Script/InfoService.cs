/*
 * Keeps up to ten message banners in a slot array, each slot paired with a vertical offset in
 * positions measured above the screen's top. Create_Informer spawns a banner into the next slot,
 * replacing the old occupant once the index has wrapped round. A banner that deletes itself calls
 * CleanItem and then Refresh, which closes the gaps and retargets every remaining banner to its
 * new slot.
 */
using UnityEngine;

public class InfoService : MonoBehaviour {

    public Informer[] informers;  
    /// <summary>
    /// Offsets added to Screen.height for each slot; it needs an entry for every slot index up to
    /// the array length.
    /// </summary>
    public Vector3[] positions;       
    public GameObject prefabOfInformer;
    public Transform parentForInformers;
    public int indexOfInformer;
    
    // Use this for initialization
	void Start ()
    {
        Collector.InfoServiceComponent = this;
        informers = new Informer[10];
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void CleanItem(Informer informer)
    {
        for (int i = 0; i < informers.Length; i++)
        {
            if (informers[i] == informer)
            {
                informers[i] = null;
            }
        }
    }

    /// <summary>
    /// Shifts non-null entries toward the front in order, so [A, null, B] becomes [A, B, null]. It
    /// then sets indexOfInformer to their count, so the next banner fills the first free slot.
    /// </summary>
    public void Refresh()
    {
        indexOfInformer = 0;

        for (int i = 0; i < informers.Length; i++)
        {
            if (informers[i] == null)
            {
                for (int j = i; j < informers.Length; j++)
                {
                    if (informers[j] != null)
                    {
                        informers[i] = informers[j];
                        informers[j] = null;
                        break;
                    }
                }
            }
        }

        foreach (var item in informers)
        {
            if (item != null)
            {
                indexOfInformer ++;
            }
        }

        for (int i = 0; i < indexOfInformer; i++)
        {        
            informers[i].positionOfDestination = new Vector3(0, Screen.height + positions[i].y, 0);
        }
    }

    public Informer Create_Informer(string message, bool selfKill = false)
    {
        if (informers[indexOfInformer] != null)
        {
            Destroy( informers[indexOfInformer].gameObject );
            informers[indexOfInformer] = null;
            Refresh();
        }

        float destination = Screen.height + positions[indexOfInformer].y;  
        GameObject informerObject = Instantiate( prefabOfInformer, Vector3.zero, Quaternion.identity);
        informerObject.transform.parent = parentForInformers;
        // The banner starts off-screen at x -400; Show gives it a target at x 0, and it slides
        // there.
        informerObject.transform.position = new Vector3( -400, destination , 0 );  
        Informer informer = informerObject.GetComponent<Informer>();
        informer.Show(message,  new Vector3(0, destination, 0), selfKill);                    
        informers[indexOfInformer] = informer;
        indexOfInformer ++;

        if (indexOfInformer > informers.Length-1)
        {
            indexOfInformer = 0;
        }
        return informer;
    }   
}

/*
 * Runs a splash screen. The black overlay fades out and game services are then activated. After 3
 * seconds, counted in Update, the overlay fades back in, the store object is enabled and the
 * splash destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class Title : MonoBehaviour
{
    private float timer = 0;
    public GameObject StoreGameObject;
    public Image blackScreen;
    private Color colorOfBlackScreen;
    /// <summary>
    /// Ensures the fade-in coroutine is started only once.
    /// </summary>
    private bool isTimerEnds = false;

    private void On_Splash()
    {

        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + " Trying activate google play services " + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        
        Collector.GameServiceComponent.Activate_GameService();
    }

    // Use this for initialization
    void Start ()
    {
        colorOfBlackScreen = blackScreen.color;
        StartCoroutine(BlackScreenHiding_Coroutine());
    }
    
    // Update is called once per frame
    void Update ()
    {
        timer += Time.deltaTime;

        if (timer > 3f && !isTimerEnds)
        {
            isTimerEnds = true;
            StartCoroutine(BlackScreenShowing_Coroutine());
        }
    }

    private IEnumerator BlackScreenHiding_Coroutine()
    {
        while (colorOfBlackScreen.a > 0)
        {
            // Alpha drops by 1 per second, so a fully opaque overlay clears in about one second.
            colorOfBlackScreen.a -= Time.deltaTime;
            blackScreen.color = colorOfBlackScreen;
            yield return null;
        }
        // Services are activated only after the fade-out finishes.
        On_Splash();
        blackScreen.gameObject.SetActive(false);       
    }

    private IEnumerator BlackScreenShowing_Coroutine()
    {
        blackScreen.gameObject.SetActive(true);
        while (colorOfBlackScreen.a < 1f)
        {
            colorOfBlackScreen.a += Time.deltaTime;
            blackScreen.color = colorOfBlackScreen;
            yield return null;
        }

        StoreGameObject.SetActive(true);

        // Destroying the splash also stops its Update and any coroutines it is running.
        Destroy(gameObject);
    }
}

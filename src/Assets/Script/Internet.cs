/*
 * Offers several ways to test network access. CheckConnection and Check_Internet_By_Html make a
 * blocking HTTP request through GetHtmlFromUri and treat an empty result as no connection. The two
 * coroutines instead poll a ping with a five-second limit or wait on a WWW request, and log the
 * outcome.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;

public class Internet : MonoBehaviour {

    public delegate void Callback();
    public string address = "http://google.com";
    Informer firstInformer, secondInformer, thirdInformer, fourthInformer;

    void Start()
    {
        Collector.InternetComponent = this;
    }

    void Update()
    {

    }

    /// <summary>
    /// Runs on the calling thread, so the frame waits until the request answers or fails; exactly
    /// one of the two callbacks runs.
    /// </summary>
    public void CheckConnection(Callback _positiveAction, Callback _negativeAction)
    {
        string str = GetHtmlFromUri(address);
        if (str == string.Empty)
        {    
            Debug.Log("No connection");
            _negativeAction();
        }
        else
        {            
            Debug.Log("Checking connection success!");
            _positiveAction();
        }
    }

    IEnumerator CheckInternetConnection(Callback positiveAction, Callback negativeAction)
    {    
        float startTime = Time.timeSinceLevelLoad;

        Ping ping = new Ping("8.8.8.8");
        
        while (true)
        {
            // Success is reported as soon as the ping finishes, and failure once 5 seconds have
            // passed since the start; the loop yields one frame in between checks.
            if (ping.isDone)
            {
                Debug.Log("Network available.");
                positiveAction();
                yield break;
            }
            if (Time.timeSinceLevelLoad - startTime > 5.0f)
            {
                Debug.Log("No network.");
                negativeAction();
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator CheckInternet()
    {
        WWW internet = new WWW("www.google.com");
        yield return internet;

        if (internet.error != null)
        {
            Debug.Log("false");
        }
        else
        {
            Debug.Log("true");
        }
    }	

    public void Check_Internet_By_Html()
    {
        string str = GetHtmlFromUri(address);

        if (str == string.Empty)
        {            
            Debug.Log("No connection");
        }
        else if (!str.Contains("schema.org/WebPage"))
        {
            Debug.Log("Redirecting");
        }
        else
        {
            Debug.Log("Success!");
        }
    }

    public string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Only status codes 200 to 298 count as success. Any other status, like any
                // exception during the request, yields the empty string.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        // Reads at most one 80-character block, and every slot of the array is
                        // appended, including slots the read left unfilled.
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }
}

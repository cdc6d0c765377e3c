/*
 * Provides the global overlays for busy, message and error screens, registering itself as
 * Collector.UIProcessComponent on Start. Processing_Screen_Show blocks input by setting the input
 * state to None, and Processing_Screen_Hide restores it from the current game state through
 * Control_Enabled. The short variant leaves input alone and hides itself after 10 s. StartWatchDog
 * runs a 15 s timer that, unless StopWatchDog is called first, hides the processing screen and
 * shows a Timeout error. Show_Message and Show_Error each pop up a panel for about a second and
 * block input while it is visible.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class UIProcess : MonoBehaviour
{
    public Image ErrorScreen;
    public Image ErrorRectangle;
    public Text  ErrorText;

    public Image MessageScreen;
    public Image MessageRectangle;
    public Text MessageText;

    public Text ProcessingText;
    public Image ProcessingSpinner;
    public Image ProcessingScreen;

    private IEnumerator watchdog_coroutine;
    private IEnumerator message_coroutine;
    private IEnumerator error_coroutine;
    private IEnumerator short_stopper_coroutine;

    private Vector2 scaleOfMessageRectangle;
    private Vector2 scaleOfErrorRectangle;

    private bool isProcessing = false;

    private void Start()
    {
        Collector.UIProcessComponent = this;
        // Enumerators that are not yet running are assigned so that the first StopWatchDog,
        // Show_Message or Show_Error call has something to pass to StopCoroutine.
        watchdog_coroutine = Process_WatchDog_Coroutine();
        message_coroutine = Message_Coroutine(string.Empty);
        error_coroutine = Error_Coroutine(string.Empty);
        // The designed scales are saved so the panels can pop in from zero up to them.
        scaleOfErrorRectangle = ErrorRectangle.rectTransform.localScale;
        scaleOfMessageRectangle = MessageRectangle.rectTransform.localScale;
    }

    public void StartWatchDog()
    {       
        // Stops any running timer first, so each call gets a full 15 s.
        StopWatchDog();
        Debug.Log("start watchdog");
        watchdog_coroutine = Process_WatchDog_Coroutine();
        StartCoroutine(watchdog_coroutine);
    }

    public void Show_Message(string _message)
    {
        // A new message replaces the previous one and restarts the one-second display.
        StopCoroutine(message_coroutine);
        message_coroutine = Message_Coroutine(_message);
        StartCoroutine(message_coroutine);
    }

    public void Show_Error(string error)
    {
        StopCoroutine(error_coroutine);
        error_coroutine = Error_Coroutine(error);
        StartCoroutine(error_coroutine);
    }

    public void StopWatchDog()
    {
        StopCoroutine(watchdog_coroutine);
    }

    public void Processing_Screen_Short_Show(string text)
    {
        isProcessing = true;
        ProcessingText.text = text;
        ProcessingSpinner.gameObject.SetActive(true);
        ProcessingText.gameObject.SetActive(true);
        ProcessingScreen.gameObject.SetActive(true);
        // Each call restarts the 10-second auto-hide.
        if (short_stopper_coroutine != null) StopCoroutine(short_stopper_coroutine);
        short_stopper_coroutine = Short_Process_Stopper_Coroutine();
        StartCoroutine(short_stopper_coroutine);
    }

    public void Processing_Screen_Short_Hide()
    {
        isProcessing = false;
        ProcessingSpinner.gameObject.SetActive(false);
        ProcessingText.gameObject.SetActive(false);
        ProcessingScreen.gameObject.SetActive(false);
    }

    public void Processing_Screen_Show(string text)
    {
        isProcessing = true;
        ProcessingText.text = text;
        ProcessingSpinner.gameObject.SetActive(true);
        ProcessingText.gameObject.SetActive(true);
        ProcessingScreen.gameObject.SetActive(true);
        // Unlike the short variant, this blocks input until Processing_Screen_Hide is called.
        Control_Enabled(false);
    }

    public void Processing_Screen_Hide()
    {
        isProcessing = false;
        ProcessingSpinner.gameObject.SetActive(false);
        ProcessingText.gameObject.SetActive(false);
        ProcessingScreen.gameObject.SetActive(false);
        Control_Enabled(true);
    }

    public void Control_Enabled(bool enabled)
    {
        if (enabled)
        {
            // Maps the game state to the matching input state; any other game state leaves the
            // input state unchanged.
            isProcessing = false;
            if (Collector.GameComponent.gameState == GameState.Store) Collector.GameComponent.input.state = InputState.Store;
            if (Collector.GameComponent.gameState == GameState.Gameplay) Collector.GameComponent.input.state = InputState.Gameplay;
            if (Collector.GameComponent.gameState == GameState.Pause) Collector.GameComponent.input.state = InputState.Pause;
            if (Collector.GameComponent.gameState == GameState.Rebriefing) Collector.GameComponent.input.state = InputState.Rebriefing;
        }
        else
        {
            Collector.GameComponent.input.state = InputState.None;
        }
    }

    private IEnumerator Short_Process_Stopper_Coroutine()
    {
        yield return new WaitForSeconds(10f);
        Processing_Screen_Short_Hide();
    }

    private IEnumerator Process_WatchDog_Coroutine()
    {   
        // Counted with deltaTime each frame, so time spent with timeScale at 0 does not advance
        // it.
        float timer = 15f;
        
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            yield return null;
        }

        Debug.Log("Timeout");

        Collector.UIProcessComponent.Processing_Screen_Hide();
        // Show_Error re-enables input once its one second is over.
        Collector.UIProcessComponent.Show_Error("Timeout");
    }

    private IEnumerator Message_Coroutine(string message)
    {
        float timer = 1.0f;
        float factorOfScale = 0;

        MessageScreen.gameObject.SetActive(true);
        MessageText.text = message;
        Control_Enabled(false);
        while(timer > 0)
        {
            timer -= Time.deltaTime;

            if(factorOfScale < 1)
            {
                // The scale factor grows by 10 per second and is clamped to 1, so the panel
                // reaches full size in about 0.1 s of the 1 s display. At 60 fps, frames 1 to 6
                // scale it by 0.17, 0.33 and so on up to 1.
                factorOfScale += Time.deltaTime * 10f;
                if (factorOfScale > 1) factorOfScale = 1;
                MessageRectangle.rectTransform.localScale = scaleOfMessageRectangle * factorOfScale;
            }
            yield return null;
        }
        MessageScreen.gameObject.SetActive(false);
        // Input stays blocked if a processing screen opened in the meantime.
        if(!isProcessing)
        Control_Enabled(true);
        Debug.Log("exit coroutine");
    }

    private IEnumerator Error_Coroutine(string error)
    {
        float timer = 1.0f;
        float factorOfScale = 0;

        ErrorScreen.gameObject.SetActive(true);
        ErrorText.text = error;
        Control_Enabled(false);
        while (timer > 0)
        {
            timer -= Time.deltaTime;

            if (factorOfScale < 1)
            {
                factorOfScale += Time.deltaTime * 10f;
                if (factorOfScale > 1) factorOfScale = 1;
                ErrorRectangle.rectTransform.localScale = scaleOfErrorRectangle * factorOfScale;
            }
            yield return null;
        }
        ErrorScreen.gameObject.SetActive(false);
        // Unlike messages, errors re-enable input regardless of isProcessing.
        Control_Enabled(true);
        Debug.Log("exit coroutine");
    }
}

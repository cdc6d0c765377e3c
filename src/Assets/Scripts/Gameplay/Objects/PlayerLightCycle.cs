/*
 * Shows the combo light by playing "popup" and hides it by playing "popdown", then deactivates the
 * object after 0.1 s. Popup cancels any pending popdown coroutine, so a late deactivation cannot
 * hide a light that has just been shown again. The light starts hidden.
 */
using System.Collections;
using UnityEngine;

public class PlayerLightCycle : MonoBehaviour {
    public Animation animationComponent;
    private IEnumerator popdownCoroutine;

    // Use this for initialization
    void Start () {
        animationComponent.gameObject.SetActive(false);
    }

    // Popup animation
    public void Popup()
    {
        if (popdownCoroutine != null)
            StopCoroutine(popdownCoroutine);

        animationComponent.gameObject.SetActive(true);
        animationComponent.Play("popup");
    }

    // Popdown animation
    public void Popdown()
    {
        if (popdownCoroutine != null)
            StopCoroutine(popdownCoroutine);

        popdownCoroutine = Popdown_Coroutine();
        StartCoroutine(popdownCoroutine);
    }

    // Deactivate animation
    public void Hide()
    {
        animationComponent.gameObject.SetActive(false);
    }

    private IEnumerator Popdown_Coroutine()
    {
        animationComponent.Play("popdown");
        yield return new WaitForSeconds(0.1f);
        animationComponent.gameObject.SetActive(false);
        yield return null;
    }
}

/*
 * Holds three lists of prefabs keyed by language and registers the component in Collector on
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class LocalizedPrefab
{
    public SelectedLanguage language;
    public GameObject prefab;
}

public class Localization : MonoBehaviour {

    public LocalizedPrefab[] noAdsButtonPrefab;
    public LocalizedPrefab[] noAdsOfferPrefab;
    public LocalizedPrefab[] rateusOfferPrefab;

	// Use this for initialization
	void Start () {
        Collector.LocalizationComponent = this;
	}
}

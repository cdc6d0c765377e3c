/*
 * Maps the system language to a SelectedLanguage value, then registers itself with Collector.
 * Belarusian and Ukrainian use Russian, plain Chinese uses traditional Chinese, and any other
 * language falls back to English.
 */
using UnityEngine;

public class Region : MonoBehaviour {

    public SelectedLanguage language;

    // Use this for initialization
    void Start () {
        Init_Language();
        Collector.RegionComponent = this;
    }

    private void Init_Language()
    {
        // The enum's name is compared as a string, so each case must match the name exactly.
        switch (Application.systemLanguage.ToString())
        {
            case "Belarusian":
                language = SelectedLanguage.Russian;
                break;
            case "Chinese":
                language = SelectedLanguage.ChineseTraditional;
                break;
            case "French":
                language = SelectedLanguage.French;
                break;
            case "German":
                language = SelectedLanguage.German;
                break;
            case "Japanese":
                language = SelectedLanguage.Japanese;
                break;
            case "Korean":
                language = SelectedLanguage.Korean;
                break;
            case "Portuguese":
                language = SelectedLanguage.Portugeese;
                break;
            case "Russian":
                language = SelectedLanguage.Russian;
                break;
            case "Spanish":
                language = SelectedLanguage.Spain;
                break;
            case "Ukrainian":
                language = SelectedLanguage.Russian;
                break;
            case "ChineseSimplified":
                language = SelectedLanguage.EasyChinese;
                break;
            case "ChineseTraditional":
                language = SelectedLanguage.ChineseTraditional;
                break;
            default:
                language = SelectedLanguage.English;
                break;
        }
    }
}

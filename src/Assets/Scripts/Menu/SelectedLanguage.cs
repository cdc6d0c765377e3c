/// <summary>
/// Ten language choices, valued 0 to 9 in declared order.
/// </summary>
public enum SelectedLanguage
{
    English,
    Russian,
    ChineseTraditional,
    EasyChinese,
    French,
    German,
    Japanese,
    Korean,
    Portugeese,
    Spain
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the privacy window's texts per language; the language is the phone's, so the window can be
/// shown before Initializer has chosen one.
/// </summary>
public static class PrivacyLocalizator
{
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>()
    {
        {Language.Russian, new Dictionary<string, string>()
        {
            {"PrivacyPolicy.PolicyText","Я принимаю политику конфиденциальности"},
            {"PrivacyPolicy.LostIntenetConnection","Нет подключения к интернету"},
            {"PrivacyPolicy.Loading","Загрузка..."},
            {"PrivacyPolicy.Apply","ПРИНЯТЬ"},
            {"PrivacyPolicy.Retry","ПОВТОРИТЬ"},
        }},

        {Language.English, new Dictionary<string, string>()
        {
            {"PrivacyPolicy.PolicyText","I accept the privacy policy"},
            {"PrivacyPolicy.LostIntenetConnection","No internet connection"},
            {"PrivacyPolicy.Loading","Loading..."},
            {"PrivacyPolicy.Apply","ACCEPT"},
            {"PrivacyPolicy.Retry","RETRY"},
        }},
    };

    /// <summary>
    /// An unknown key returns an empty string.
    /// </summary>
    public static string GetTextValue(string key)
    {
        Language language = Application.systemLanguage == SystemLanguage.Russian ? Language.Russian : Language.English;
        string value;
        return _localizedTexts[language].TryGetValue(key, out value) ? value : string.Empty;
    }
}

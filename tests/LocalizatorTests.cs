/*
 * Checks the two lookups: Localizator answers in the language held by its static field,
 * PrivacyLocalizator in the language named by LANG.
 */
using System;
using Xunit;

public class LocalizatorTests
{
    [Fact]
    public void LocalizatorAnswersInTheActiveLanguage()
    {
        Localizator.activeLanguage = Language.Russian;
        Assert.Equal("СТАРТ", Localizator.GetTextValue("Start"));
        Assert.Equal("bcg2", Localizator.GetSpriteValue("fon_rate").name);

        Localizator.activeLanguage = Language.English;
        Assert.Equal("START", Localizator.GetTextValue("Start"));
        // Unknown keys give an empty string for text and null for a sprite.
        Assert.Equal(string.Empty, Localizator.GetTextValue("no such key"));
        Assert.Null(Localizator.GetSpriteValue("no such key"));
    }

    [Fact]
    public void PrivacyLocalizatorAnswersInThePhonesLanguage()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            Assert.Equal("Загрузка...", PrivacyLocalizator.GetTextValue("PrivacyPolicy.Loading"));

            // A German LANG is expected to fall back to English text. LANG is restored in finally
            // because the variable is shared by the whole test process.
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            Assert.Equal("Loading...", PrivacyLocalizator.GetTextValue("PrivacyPolicy.Loading"));
            Assert.Equal(string.Empty, PrivacyLocalizator.GetTextValue("PrivacyPolicy.Unknown"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }
}

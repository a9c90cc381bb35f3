/*
 * Holds per-language tables of UI strings and sprites and answers lookups for the language in
 * activeLanguage. The static constructor builds both tables once, so the first use of any member
 * loads every sprite from Resources. GetTextValue and GetSpriteValue look up activeLanguage and
 * then the key. A missing language or key is caught and its stack trace logged, and the caller
 * gets an empty string or null instead of an exception.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Localizator
{
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts;
    private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites;

    /// <summary>
    /// Holds the enum's default (zero) value until Initializer.Awake assigns it.
    /// </summary>
    public static Language activeLanguage;

    static Localizator()
    {
        #region Localized Text

        // Both languages need the same set of keys; a key present in only one table yields an
        // empty string when the other language is active.
        Dictionary<Language, Dictionary<string, string>> texts = new Dictionary<Language, Dictionary<string, string>>();

        texts.Add(Language.Russian, new Dictionary<string, string>()
        {
            {"Start","СТАРТ"},
            {"MoreGames","ЕЩЕ ИГРЫ"},
            {"Rate","ОЦЕНИТЬ"},
            {"yes","ДА" },
            {"no","НЕТ" },
            {"cancel","ОТМЕНА"},
            {"later","ПОЗЖЕ" },
            {"ads_text","Хотите посмотреть видео рекламу чтобы открыть новый газон?" },
            {"rate_text","Есть хорошие идеи?\nРасскажи в отзывах, что нам добавить!" },
            {"load","Реклама загружается..." },

            {"send","ОТПРАВИТЬ"},
            {"comment","Оставьте ваш комментарий" },
            {"sended","Сообщение отправлено" },
            {"connecting_no_load","Реклама загружается..."},
            {"great","Великолепно!"},
            {"text_share","Мой газон с Газонокосилка: писать на траве #Norvarix"},
            {"not_share","Приложение не установлено"},
        });

        texts.Add(Language.English, new Dictionary<string, string>()
        {
            {"Start","START"},
            {"MoreGames","MORE GAMES"},
            {"Rate","RATE"},
            {"yes","YES"},
            {"no","NO"},
            {"cancel","CANCEL"},
            {"later","LATER"},
            {"ads_text","Want to see the video advertisement below to open a new lawn?" },
            {"rate_text","Have ideas of new features?\nTell in the reviews of what should be added!" },
            {"load","advertising is loading..." },

            {"send","SEND"},
            {"comment","Leave your comment" },
            {"sended","Message sent" },
            {"connecting_no_load","Advertising is loading..."},
            {"great","Great job!"},
            {"text_share","My lawn with Lawnmower: writing on grass #Norvarix"},
            {"not_share","Application not installed" },
        });
        
        _localizedTexts = texts;

        #endregion

        #region LocalizedSprite

        // Resources.Load returns null for a path with no asset, so a wrong path stores null here
        // rather than failing.
        Dictionary<Language, Dictionary<string, Sprite>> sprite = new Dictionary<Language, Dictionary<string, Sprite>>();

        sprite.Add(Language.Russian, new Dictionary<string, Sprite>()
        {
            {"fon_rate", Resources.Load<Sprite>("Sprites/Rate/bcg2")},
            {"fon_rate_2", Resources.Load<Sprite>("Sprites/Rate/bcg4")},

        });

        sprite.Add(Language.English, new Dictionary<string, Sprite>()
        {
            {"fon_rate", Resources.Load<Sprite>("Sprites/Rate/bcg1")},
            {"fon_rate_2", Resources.Load<Sprite>("Sprites/Rate/bcg3")},
        });       

        _localizedSprites = sprite;
        #endregion
    }

    public static string GetTextValue(string key)
    {
        // This empty string is the result whenever the lookup below throws.
        string value = string.Empty;

        try
        {
            // Throws KeyNotFoundException when either the language or the key is absent, which the
            // catch below absorbs.
            value = _localizedTexts[activeLanguage][key];
        }
        catch (System.Exception e)
        {
            Debug.Log(e.StackTrace);
        }

        return value;
    }

    public static Sprite GetSpriteValue(string key)
    {
        try
        {
            return _localizedSprites[activeLanguage][key];
        }
        catch (System.Exception e)
        {
            Debug.Log(e.StackTrace);
            // Null leaves the caller's Image with no sprite.
            return null;
        }
    }

}

using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Localised strings, read from Localization.tsv (a key column, then one column per language).
/// Changing the language raises OnChangeLang so that labels can refresh.
/// </summary>
public class Localization
{
    public static Localization Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Localization();
            }
            return m_instance;
        }
    }

    public event Action OnChangeLang;

    private static Localization m_instance = null;

    private Language m_language = Language.ENGLISH;
    private Dictionary<string, string[]> m_texts = new Dictionary<string, string[]>();

    private Localization()
    {
        using (Stream stream = typeof(Localization).Assembly.GetManifestResourceStream("Localization.tsv"))
        using (StreamReader reader = new StreamReader(stream))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] columns = line.Split('\t');
                if (columns.Length > 1)
                {
                    m_texts[columns[0]] = columns;
                }
            }
        }
    }

    public void SetLanguage(Language lang)
    {
        if (lang == Language.NULL || lang == m_language)
        {
            return;
        }
        m_language = lang;
        if (OnChangeLang != null)
        {
            OnChangeLang();
        }
    }

    /// <summary>
    /// Language.NULL reads the current language. A key that is not in the table comes back as it is.
    /// </summary>
    public static string GetText(string key, Language lang = Language.NULL)
    {
        if (lang == Language.NULL)
        {
            lang = Instance.m_language;
        }
        string[] columns;
        if (!Instance.m_texts.TryGetValue(key, out columns) || (int)lang >= columns.Length)
        {
            return key;
        }
        return columns[(int)lang];
    }
}

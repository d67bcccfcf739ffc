/*
 * Serializable record of a language code with a short and a full description.
 */
using UnityEngine;

[System.Serializable]
public struct LanguageDescription
{
    public string langCode;
    public string description;
    public string fullDescription;
}

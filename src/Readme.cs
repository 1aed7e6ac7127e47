/*
 * Stores an icon, a title, a layout flag and an array of sections, each holding four strings.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
    public UnityEngine.Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}

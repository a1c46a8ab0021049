/*
 * Serializable data for one menu entry (label and help as text or localization numbers, text
 * color, target controller, message and font) and for a named event entry.
 */
using System;
using UnityEngine;

[Serializable]
public class Action : System.Object
{
    public string name;
    public int nameNum;
    public bool enabled = true;
    public bool hide;
    public string about;
    public int aboutNum;
    public Color textColor = Color.white;
    public GameObject controller;
    public int nextSelect;
    public string message;
    public int messageNum = -1;
    public Font font;
    public int eventsNum;
}

[Serializable]
public class ActionEvents : System.Object
{
    public string name;
    public MainEvent @event;
}

/*
 * Serializable data for a three-level action tree: MainActions hold ChildActions, which hold
 * ObjectActions, and all of them derive from Action.
 */
using UnityEngine;

[System.Serializable]
public class MainActions : ObjectAction
{
    public float guiX;
    public ChildAction[] actions;
};

[System.Serializable]
public class ChildAction : ObjectAction
{
    public float guiX;
    public ObjectAction[] actions;
};

[System.Serializable]
public class ObjectAction : Action
{
    public string messageHimself;

    public int num;
    public bool disableAction = true;
    public int childActionYSide;
};

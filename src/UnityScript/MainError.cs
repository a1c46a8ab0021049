/*
 * Serializable records pairing a version string with error names and stack traces.
 */
using UnityEngine;

[System.Serializable]
public class Error{
	public string name;
	public string stack;
}

[System.Serializable]
public class MainError{
	public string version;
	public Error[] errors;
}

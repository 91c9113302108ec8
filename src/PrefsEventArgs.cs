/*
 * Event data that carries a single preference key string.
 */
using System;

public class PrefsEventArgs : EventArgs
{
	public string keyPrefs;
	public PrefsEventArgs(string key)
	{
		keyPrefs = key;
	}
}

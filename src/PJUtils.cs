/*
 * Declares native HUD, alert, time and version calls and adds generic helpers that shuffle, or
 * pick one item from, arrays and lists using NGUITools.RandomRange.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;

public class PJUtils : MonoBehaviour {

	[DllImport ("__Internal")]
	static public extern void ShowProgressHUD();
	
	[DllImport ("__Internal")]
	static public extern void HideProgressHUD();

	[DllImport ("__Internal")]
	static public extern string GetPSTTime();

	[DllImport ("__Internal")]
	static public extern bool TestVersion();

	[DllImport ("__Internal")]
	static public extern void ShowMessage(
		string title,
		string msg
	);

	[DllImport ("__Internal")]
	static public extern void ShowAlert(
		string title,
		string msg, 
		string secondButton,
		string callbackObject,
		string callbackHandler
	);

	#region Extensions

	/// <summary>
	/// Visits each index once and swaps it with the index RandomRange(0, n − 1) draws; an empty
	/// array is left as it is.
	/// </summary>
	static public void Shuffle<T>(T[] objs)
	{
		int n = objs.Length;
		for (int index = 0; index < n; index++)
		{
			int index2 = NGUITools.RandomRange(0, n - 1);
			T t = objs[index];
			objs[index] = objs[index2];
			objs[index2] = t;
		}
	}
	
	static public void Shuffle<T>(List<T> objs)
	{
		int n = objs.Count;
		for (int index = 0; index < n; index++)
		{
			int index2 = NGUITools.RandomRange(0, n - 1);
			T t = objs[index];
			objs[index] = objs[index2];
			objs[index2] = t;
		}
	}
	
	/// <summary>
	/// The array must hold at least one element, since indexing an empty one throws whatever index
	/// is drawn.
	/// </summary>
	static public T Random<T>(T[] objs){
		return objs[NGUITools.RandomRange(0, objs.Length-1)];
	}
	
	static public T Random<T>(List<T> objs){
		return objs[NGUITools.RandomRange(0, objs.Count-1)];
	}
	
	#endregion
}

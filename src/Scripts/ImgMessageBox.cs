/*
 * Holds the settings for one message box: its target, texts, button labels, sounds, return strings
 * and yes/no callbacks.
 */
using UnityEngine;
using System;

public class ImgMessageBox {

	public GameObject target;
	public string title = string.Empty;
	public string memo = string.Empty;
	public FxSoundType FxY;
	public FxSoundType FxN;
	
	public string ReturnYes = string.Empty;
	public string ReturnNo = string.Empty;
	public string szYes = string.Empty;
	public string szNo = string.Empty;
	public Action OnExYes;
	public Action OnExNo;
	
}

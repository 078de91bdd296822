/*
 * Serializable holder pairing a screen ID with a list of slot ID strings.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class IAS_Grouping {
	public int ScreenID { get; set; }
	private List<string> _SlotIDs = new List<string>();
	public List<string> SlotIDs {
		get { return this._SlotIDs; }
    	set { this._SlotIDs = value; }
	}
}

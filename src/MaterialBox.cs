/*
 * Holds the widgets and item type id for one material slot, filled in by the hero and package
 * windows.
 */
using UnityEngine;

public class MaterialBox : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel numberLabel;
	public UISprite icon;
	public uint typeId;

	// Use this for initialization
	void Start () 
	{
	
	}
}

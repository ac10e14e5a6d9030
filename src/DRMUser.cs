/*
 * Holds a platform user's ID, name and DRM type, which defaults to None.
 */
using UnityEngine;

[System.Serializable]
public class DRMUser{
	public DRMType Type;
	public string Name;
	public int ID;

	public DRMUser(int ID, string Name, DRMType Type = DRMType.None){
		this.ID = ID;
		this.Name = Name;
		this.Type = Type;
	}
}

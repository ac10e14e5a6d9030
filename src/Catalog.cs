/*
 * Holds the game's serialized catalog: prefabs, materials, liquids, light types and four lists of
 * item entries, each keyed by its own enum. Every lookup scans its array in order and returns the
 * first entry whose name matches, or null when none does, so a duplicate name is shadowed by the
 * earlier entry. The Availability flags on each entry decide which query returns it. GetWebItems
 * flattens all four entry kinds into GeneralizedItem records.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Rendering;
using UnityEngine.UI;

public enum CupLidEnum {
	Standard, Circa, Basic, Oranza
}
public enum MaterialEnum {
	Empty, Clear, Wood, Stone, Pearl, Leather, Furniture
}
[Serializable]
public class Catalog {
	public MasterObjects Master;
	public CatLiquid[] Liquids;
	public CatMaterial[] Materials;
	public CatLightType[] LightTypes;

	public CatItem[] Items;
	public CatTableItem[] TableItems;
	public CatGroundItem[] GroundItems;
	public CatWallItem[] WallItems;

	public GameObject GetItem (ItemEnum ItemName) {
		CatItem Item = GetCatItem(ItemName);
		if (Item != null) {
			return Item.Object;
		}
		else {
			return null;
		}
	}

	public CatItem[] GetItems () {
		return Items;
	}

	/// <summary>
	/// Collects web products in a fixed order: plain items first, then ground, table and wall
	/// items. A missing image is filled in on the catalog entry itself, not on a copy, so later
	/// readers of that entry also see Master.Image.
	/// </summary>
	public List<GeneralizedItem> GetWebItems () {
		List<GeneralizedItem> Items = new List<GeneralizedItem>();

		foreach(CatItem catItem in this.Items) {
			if (catItem.Availability.WebProduct == true) {
				if (!catItem.Image) {
					catItem.Image = Master.Image;
				}
				Items.Add(new GeneralizedItem(catItem));
			}
		}

		foreach(CatGroundItem catItem in this.GroundItems) {
			if (catItem.Availability.WebProduct == true) {
				if (!catItem.Image) {
					catItem.Image = Master.Image;
				}
				Items.Add(new GeneralizedItem(catItem));
			}
		}

		foreach(CatTableItem catItem in this.TableItems) {
			if (catItem.Availability.WebProduct == true) {
				if (!catItem.Image) {
					catItem.Image = Master.Image;
				}
				Items.Add(new GeneralizedItem(catItem));
			}
		}

		foreach(CatWallItem catItem in this.WallItems) {
			if (catItem.Availability.WebProduct == true) {
				if (!catItem.Image) {
					catItem.Image = Master.Image;
				}
				Items.Add(new GeneralizedItem(catItem));
			}
		}
		return Items;
	}

	public List<CatItem> GetStoreItems () {
		List<CatItem> Items = new List<CatItem>();
		foreach(CatItem item in this.Items) {
			if (item.Availability.StoreProduct == true) {
				Items.Add(item);
			}
		}
		return Items;
	}

	/// <summary>
	/// CustomerProduct is always required; GetAll only drops the CustomerAvailable check. An entry
	/// marked as a customer product but not yet available is left out by default and included when
	/// GetAll is true.
	/// </summary>
	public List<CatItem> GetCustomerItems (bool GetAll = false) {
		List<CatItem> Items = new List<CatItem>();
		foreach(CatItem item in this.Items) {
			if (item.Availability.CustomerProduct == true) {
				if (GetAll || item.Availability.CustomerAvailable) {
					Items.Add(item);
				}
			}
		}
		return Items;
	}

	/// <summary>
	/// The first entry with the name decides, and it must have both CustomerProduct and
	/// CustomerAvailable. A name with no entry raises a system notification and counts as not a
	/// customer item, which makes RandomItem in CustomerOrder reroll.
	/// </summary>
	public bool IsCustomerItem (ItemEnum Name) {
		foreach (CatItem item in this.Items) {
			if (item.ItemName == Name) {
				return (item.Availability.CustomerProduct && item.Availability.CustomerAvailable);
			}
		}
		GameController.DoNotification(new Notification ("Object undefined: " + Name.ToString(), NotificationType.System, 5f, 0.8f));
		return false;
	}

	public CatItem GetCatItem (ItemEnum ItemName) {
		foreach (CatItem item in this.Items) {
			if (item.ItemName == ItemName) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the entry's own ItemStats instance, so a caller that edits it edits the catalog;
	/// ItemStats.Copy gives a separate copy.
	/// </summary>
	public ItemStats GetItemStats (ItemEnum ItemName) {
		foreach (CatItem item in this.Items) {
			if (item.ItemName == ItemName) {
				return item.Stats;
			}
		}
		return null;
	}

	public CatGroundItem GetGroundItem (GroundItemEnum ItemName) {
		foreach (CatGroundItem item in this.GroundItems) {
			if (item.ItemName == ItemName) {
				return item;
			}
		}
		return null;
	}

	public CatTableItem GetTableItem (TableItemEnum ItemName) {
		foreach (CatTableItem item in this.TableItems) {
			if (item.ItemName == ItemName) {
				return item;
			}
		}
		return null;
	}

	public CatWallItem GetWallItem (WallItemEnum ItemName) {
		foreach (CatWallItem item in this.WallItems) {
			if (item.ItemName == ItemName) {
				return item;
			}
		}
		return null;
	}

	public Material GetMaterial (MaterialEnum MaterialName) {
		foreach (CatMaterial material in this.Materials) {
			if (material.MaterialName == MaterialName) {
				return material.Material;
			}
		}
		return null;
	}
	public Material GetMaterial (ResourceEnum ResourceName) {
		return null;
	}

	/// <summary>
	/// MaterialEnum.Empty means leave the renderer untouched. Any other name is assigned as the
	/// shared material, and a name with no catalog entry assigns null. Target needs a MeshRenderer.
	/// </summary>
	public void SetMaterial (GameObject Target, MaterialEnum Material) {
		if (Material != MaterialEnum.Empty) {
			Target.GetComponent<MeshRenderer>().sharedMaterial = GetMaterial(Material);
		}
	}
}

/// <summary>
/// Scene references shared by the catalog's users: Image is the fallback for web items without one,
/// and Player is how customers reach the player's held object.
/// </summary>
[Serializable]
public class MasterObjects {
	public GameObject Player;
	public GameObject Location;
	public GameObject Package;
	public GameObject Bag;
	public Image Image;
	public Transform Home;
	public Transform Town;
	public Transform Off;
}

//Ugly catch all for item stats
[Serializable]
public class ItemStats {
	public float Health;
	public float Contents;
	public float Spec;
	public float Quality;
	public float Value;
	public float XP;
	public float ConsumeTime;
	public ResourceEnum ResourceType;

	// Each spawned or delivered item gets its own copy, so using one leaves the others as they are.
	public ItemStats Copy () {
		// Every field is a float or an enum, so this shallow clone shares nothing with the
		// original.
		return (ItemStats)MemberwiseClone ();
	}
}

/// <summary>
/// Recipe is indexed by filling layer, matching CupNormal.Filling; a material named flEmpty marks a
/// layer that stays hidden.
/// </summary>
[Serializable]
public class CatLiquid {
	public LiquidEnum LiquidName;
	public Material[] Recipe;
}
[Serializable]
public class CatMaterial {
	public MaterialEnum MaterialName;
	public Material Material;
}
[Serializable]
public class CatLightType {
	public MachineState LightName;
	public Material Material;
}


//For website
[Serializable]
public class GeneralizedItem {
	public string ItemName;
	public CatItemObjects Objects;
	public ItemStats Stats;

	/// <summary>
	/// Plain items have no Objects field, so only their Object prefab is carried over; the other
	/// three constructors pass the entry's own Objects through.
	/// </summary>
	public GeneralizedItem (CatItem Item) {
		this.ItemName = Item.ItemName.ToString();
		this.Objects = new CatItemObjects(Item);
		this.Stats = Item.Stats;
	}

	public GeneralizedItem (CatGroundItem Item) {
		this.ItemName = Item.ItemName.ToString();
		this.Objects = Item.Objects;
		this.Stats = Item.Stats;
	}

	public GeneralizedItem (CatTableItem Item) {
		this.ItemName = Item.ItemName.ToString();
		this.Objects = Item.Objects;
		this.Stats = Item.Stats;
	}

	public GeneralizedItem (CatWallItem Item) {
		this.ItemName = Item.ItemName.ToString();
		this.Objects = Item.Objects;
		this.Stats = Item.Stats;
	}
}

[Serializable]
public class CatItem {
	public ItemEnum ItemName;
	public GameObject Object;
	public GameObject Package;
	public Image Image;
	public Availability Availability;
	public ItemStats Stats;
	public Vector3 PopupOffset;
	public Vector3 PopupRotation;
	public Vector3 PopupScale;
}

[Serializable]
public class CatTableItem {
	public TableItemEnum ItemName;
	public Image Image;
	public Availability Availability;
	public ItemStats Stats;
	public ZoneLimits Zones; 
	public CatItemObjects Objects;
}

[Serializable]
public class CatGroundItem {
	public GroundItemEnum ItemName;
	public Image Image;
	public Availability Availability;
	public ItemStats Stats;
	public ZoneLimits Zones; 
	public CatItemObjects Objects;
}

[Serializable]
public class CatWallItem {
	public WallItemEnum ItemName;
	public Image Image;
	public Availability Availability;
	public ItemStats Stats;
	public ZoneLimits Zones;
	public CatItemObjects Objects;
}

[Serializable]
public class CatItemObjects {
	public GameObject Object;
	public GameObject Package;

	/// <summary>
	/// Copies only the prefab; Package is left null even when the item has one.
	/// </summary>
	public CatItemObjects(CatItem Item) {
		this.Object = Item.Object;
	}
}

[Serializable]
public class ZoneLimits {
	public ZoneNameEnum[] Allowed;
}
	
/// <summary>
/// Read by the Catalog queries: WebProduct by GetWebItems, StoreProduct by GetStoreItems, and
/// CustomerProduct with CustomerAvailable by the customer queries.
/// </summary>
[Serializable]
public class Availability {
	public bool Unlocked;
	public bool WebProduct;
	public bool StoreProduct;
	public bool CustomerProduct;
	public bool CustomerAvailable;
}

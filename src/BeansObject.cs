/*
 * Provides the shared base for placeable game objects and a record of what a targeting hit
 * touched. BeansHit.Set follows any AlternativeTarget and then caches each recognised component,
 * clearing the ones that are absent. BeansObject finds the GameController on Start and runs three
 * per-frame hooks in a fixed order. It gathers child Points and buttons on request and leaves
 * pickup, drop, use, liquid and baking to subclasses.
 */
using UnityEngine;


[System.Serializable]
public class BeansHit{
	public GameObject GameObject;

	public BeansObject Object;

	public Item Item;
	public Interactable Interactable;
	public Machine Machine;
	public Furniture Furniture;
	public GameButton Button;
	public NPC NPC;
	public LocationController Location;

	public void Set(GameObject Hit){
		GameObject = Hit;

		// The redirect happens once, so every lookup below reads ActualTarget rather than the
		// object that was hit.
		if (GameObject.GetComponent<AlternativeTarget> ()) {
			GameObject = GameObject.GetComponent<AlternativeTarget> ().ActualTarget;
		}

		if (GameObject.GetComponent<BeansObject> ()) {
			Object = GameObject.GetComponent<BeansObject> ();
			Object.Targeted = true;
		} else {
			Object = null;
		}

		if (GameObject.GetComponent<Item> ()) {
			this.Item = GameObject.GetComponent<Item> ();
		} else {
			this.Item = null;
		}

		if (GameObject.GetComponent<Interactable> ()) {
			this.Interactable = GameObject.GetComponent<Interactable> ();
		} else {
			this.Interactable = null;
		}
	

		if (GameObject.GetComponent<Machine> ()) {
			this.Machine = GameObject.GetComponent<Machine> ();
		} else {
			this.Machine = null;
		}

		if (GameObject.GetComponent<Furniture> ()) {
			this.Furniture = GameObject.GetComponent<Furniture> ();
		} else {
			this.Furniture = null;
		}

		if (GameObject.GetComponent<GameButton> ()) {
			Button = GameObject.GetComponent<GameButton> ();
		} else {
			Button = null;
		}

		if (GameObject.GetComponent<NPC> ()) {
			this.NPC = GameObject.GetComponent<NPC> ();
		} else {
			this.NPC = null;
		}

		// Location is read from the parent, not the object itself, and is null when there is no
		// parent.
		if (GameObject.transform.parent && GameObject.transform.parent.GetComponent<LocationController> ()) {
			this.Location = GameObject.transform.parent.GetComponent<LocationController> ();
		} else {
			this.Location = null;
		}
	}
}



public class BeansObject : MonoBehaviour {

	[Header("State")]
	public bool Targeted;

	[Header("Audio")]
	public SoundPool SND;
	
	[Header("Catalog Data")]
	public CatGroundItem GroundItem;
	public CatTableItem TableItem;
	public CatWallItem WallItem;
	public LocationController Location;

	public GameController GM;

	public LocationStat BuildStats;

	[Header("Connections")]
	public Point[] Pointz; //Holding either items or the like...
	public GameButton[] Buttons;//If you have a button to something then it might aswell be added to the beansobject

	public ArrowIndicator Indicator;


	// Use this for initialization
	public virtual void Start () {
		// Needs an object tagged GameController with a GameController component; DeBuild uses GM
		// for its fallback package.
		GM = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		Indicator = GetComponentInChildren<ArrowIndicator> ();

		if (Indicator) {
			Indicator.Activate (false);
		}
	}


	protected virtual void Update(){
		// Outline, then interactable, then machine run each frame; all three are empty here so
		// that subclasses can override them.
		UpdateOutline ();
		UpdateInteractable ();
		UpdateMachine ();
	}

	protected virtual void UpdateOutline(){
	}

	protected virtual void UpdateInteractable(){
	}

	protected virtual void UpdateMachine(){
	}

	protected virtual void InitPoints(){
		//Get points

		Pointz = GetComponentsInChildren <Point> (false);

		foreach (Point P in Pointz) {
			P.Master = this;
		}
	}

	protected virtual void InitButtons(){
		//Get buttons

		Buttons = GetComponentsInChildren<GameButton> ();

		// Each button found gets this game object, not the component, as its Master.
		if (Buttons.Length > 0) {
			foreach (GameButton B in Buttons) {
				B.Master = gameObject;
			}
		}
	}

	public virtual void Get(GameObject Other){
		print ("No get method set");
	}

	protected internal virtual void Steal(GameObject Other){
		// Releases whatever this object holds, then picks up Other, in that order.
		print ("Stealing hype!");
		Drop ();
		Pickup (Other);
	}

	protected virtual void Pickup(GameObject Other){
		
	}

	public virtual void Drop(){
		
	}

	public virtual void Use(){
		//Use at your own will 
	}



	public virtual void DoLiquid(LiquidEnum NewLiquid, bool Empty = false){
	}

	public virtual void DoBake(){
	}

	private void PlaySound(SoundType Type){
		switch(Type){
		case SoundType.Pickup:
			DoSound (SND.Pickup);
			break;
		case SoundType.Place:
			DoSound (SND.Place);
			break;
		case SoundType.Drop:
			DoSound (SND.Drop);
			break;
		case SoundType.Break:
			DoSound (SND.Break);
			break;
		case SoundType.Running:
			DoSound (SND.Running);
			break;
		case SoundType.Error:
			DoSound (SND.Error);
			break;
		}
	}

	private void DoSound(AudioSource Sound){

		// Only prints the source's name; nothing is played.
		print ("Sound: " + Sound.name);

	}

	/// <summary>
	/// The package comes from the first non-null of the ground, table and wall items, falling back
	/// to the catalog's master package. The spawned copy inherits BuildStats. This object is taken
	/// off its location first.
	/// </summary>
	public GameObject DeBuild(){
		GameObject NewThing = null;

		// If removal from the location fails, no package is made. When none of the three entries
		// is set, nothing is removed and the master package is used.
		if (GroundItem != null) {
			NewThing = GroundItem.Objects.Package;
			if (!Location.RemoveGround ()) {
				print ("Cannot debuild");
				return null;
			}

		} else if (TableItem != null) {
			NewThing = TableItem.Objects.Package;
			if (!Location.RemoveTable ()) {
				print ("Cannot debuild");
				return null;
			}
		} else if (WallItem != null) {
			NewThing = WallItem.Objects.Package;
			if (!Location.RemoveWall ()) {
				print ("Cannot debuild");
				return null;
			}
		}
		if (!NewThing) {
			NewThing = GM.Catalog.Master.Package;
		}

		GameObject NewPackage = Instantiate (NewThing, transform.position, Quaternion.identity);
		// The package prefab needs a BeansObject on its root for the stats to be passed on.
		NewPackage.GetComponent<BeansObject>().BuildStats = BuildStats;


		return NewPackage;
	}

	public void OnDestroy(){
		// Destroying the object also runs Drop, so subclasses release what they hold.
		Drop ();
	}
}

/*
 * Sets up an NPC on Awake: it activates one of charmodels chosen at random, takes that model's
 * Animator, finds the object tagged Player, collects child emoteController components and caches
 * the NavMeshAgent.
 */
using UnityEngine;
using UnityEngine.AI; 

public class npcController : MonoBehaviour {
    public Transform target;
    public string state = "idle";
    public float speed;
    public GameObject player;
	public GameObject popup;
	public GameObject[] charmodels;
	private GameObject charModel;
	public bool isEmoting;
	public bool NPCtageted;
	public bool playerInteract;
	public GameObject holdObj;
	private GameObject _holdObj;
    public Component[] emoteCanvases;

	public Animator animator;

    private NavMeshAgent agent;

	void Awake () {
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
		// 1; an empty array makes the next line throw.
		int randomModel = Random.Range(0, charmodels.Length);
		charModel = charmodels[randomModel];
		
		charModel.SetActive(true);

		animator = charModel.GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("Player");
		emoteCanvases = GetComponentsInChildren(typeof(emoteController));

		agent = GetComponent<NavMeshAgent>();

	}
}

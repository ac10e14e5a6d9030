using UnityEngine;
using DG.Tweening;

public class ArrowIndicator : MonoBehaviour     //This is only neccesary in the case that the pattern of levels following a specific arrow order is broken
{

    private SpriteRenderer Arrow;
    private bool Active = false;
    private float JumpTime = 2;

    void Awake()
    {
        Arrow = GetComponent<SpriteRenderer>();
    }

    public void Activate(bool Enable)
    {
        Active = Enable;

		if (Enable)
		{
            Arrow.enabled = Active;
            // The repeat period is one second longer than the jump, so each jump ends before the
            // next one starts.
            InvokeRepeating("DoJump", 0,JumpTime + 1);
        }
		else
		{
            CancelInvoke("DoJump");
            Arrow.enabled = Active;
        }
    }

    public bool IsActive()
    {
        return Active;
    }

    void DoJump()
    {
    	// The jump ends at the current local position, so the arrow bounces in place twice per
    	// call.
    	gameObject.transform.DOLocalJump(new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z), 0.5f, 2, JumpTime);
    }
}

using UnityEngine;

public class DiamondController : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
	
	public virtual void OnCollisionEnter( Collision otherObject)
	{
		if(otherObject.gameObject.tag == "Paddle")
		{
			// Destroy waits until the frame ends, so the Collect message below still goes out.
			Destroy(gameObject);
			
			//catch the diamond and add 3 points to the score
			GameObject paddle = GameObject.FindGameObjectWithTag("Paddle");
			paddle.SendMessage("Collect");
		}
	}

	/// <summary>
	/// A missed diamond must go, since a level only ends when nothing tagged Diamond is left.
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}

using UnityEngine;

/// <summary>
/// Launches a new ball from where it stands; the paddle sends Shoot for every life.
/// </summary>
public class BallGenerator : MonoBehaviour
{
	//the ball prefab
	public Rigidbody ball;

	public virtual void Shoot()
	{
		Rigidbody clone = (Rigidbody)Instantiate(ball, transform.position, transform.rotation);
		// Up and to the right, below the first level's speed, so the ball's own boost takes over.
		clone.velocity = new Vector3(2, 2, 0);
	}
}

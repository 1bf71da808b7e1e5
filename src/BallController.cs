using UnityEngine;

/// <summary>
/// Ball behaviour per level. Scenes 2, 4 and 6 are the three levels; any other scene gets no speed
/// boost and no brick handling.
/// </summary>
public class BallController : MonoBehaviour
{
	//variable that will hold the rigidbody diamond
	public Rigidbody diamond;
	//variables for the textures
	public Texture AsteroidTexture;
	public Texture fire;
	public Texture ice;
	//prefabs for explosion
	public GameObject smallExplosion;
	public GameObject bigExplosion;

	public static int BigAsteroidHealth = 10;
	//we need this variable to destroy the asteroids with one blow
	int tempMagnitude;
	
	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		ChangeColor();
		//set the right velocity for different level
		if(Application.loadedLevel == 2)
		{
			tempMagnitude = 10;			
		}
		if(Application.loadedLevel == 4)
		{
			tempMagnitude = 13;
		}
		if(Application.loadedLevel == 6)
		{
			tempMagnitude = 16;
		}
		
		// Read before the boost, so the quadrant test sees the velocity this frame started with.
		Vector3 velocity = rigidbody.velocity;
		
		//this allow to destroy all asteroids with your fire ball
		if(rigidbody.velocity.magnitude < tempMagnitude)
		{
			// Adds one unit per axis per frame, not scaled by deltaTime. If either component is
			// exactly zero, no branch matches and the speed is left as it is.
			if( velocity.x > 0 && velocity.y > 0 )
			{
				rigidbody.velocity += Vector3.up;
				rigidbody.velocity += Vector3.right;
			}
			else if( velocity.x < 0 && velocity.y > 0 )
			{
				rigidbody.velocity += Vector3.up;
				rigidbody.velocity -= Vector3.right;
			}
			else if( velocity.x > 0 && velocity.y < 0 )
			{
				rigidbody.velocity -= Vector3.up;
				rigidbody.velocity += Vector3.right;
			}
			else if( velocity.x < 0 && velocity.y < 0 )
			{
				rigidbody.velocity -= Vector3.up;
				rigidbody.velocity -= Vector3.right;
			}
		}		
		print(rigidbody.velocity.magnitude);

	}

	public virtual void OnCollisionEnter( Collision otherObject)
	{	
		if(otherObject.gameObject.tag =="Bricks")
		{	
			//for the first level we have explosion and reward
			if(Application.loadedLevel == 2)
			{
				//when collided with other object, instantiate a diamond
				// The diamond drops at the asteroid's x and y, on z 8.
				Instantiate(diamond,new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, 8), transform.rotation);
				
				//destroy the collided asteroid
				Destroy(otherObject.gameObject);
				
				//play sound
				GameObject paddle = GameObject.FindGameObjectWithTag("Paddle");
				// Needs an object tagged Paddle; its Hit adds one point and saves the score.
				paddle.SendMessage("Hit");
				
				//small explosion
				Instantiate(smallExplosion,transform.position, transform.rotation);
			}
			
			
			//in second case we have a reward
			if(Application.loadedLevel == 4)
			{
				// Level 4 asteroids take two hits. The first swaps the texture away from one named
				// Asteroid1, and the next destroys the asteroid.
				if(otherObject.gameObject.renderer.material.GetTexture("_MainTex").name == "Asteroid1")
				{
					//change the texture of asteroid1 to asteroid2
					otherObject.gameObject.renderer.material.SetTexture("_MainTex",AsteroidTexture);
				}
				else
				{
					//in second case we have a reward
					//when collided with other object, instantiate a diamond
					Instantiate(diamond,new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, 8), transform.rotation);
					
					//destroy the collided asteroid
					Destroy(otherObject.gameObject);
					
					//play sound
					GameObject paddle = GameObject.FindGameObjectWithTag("Paddle");
					paddle.SendMessage("Hit");
					
					//small explosion
					Instantiate(smallExplosion,transform.position, transform.rotation);
				}
			}
			
			
			//in the last use case, we have 10 hits to the big asteroid
			if(Application.loadedLevel == 6)
			{
				//instantiate a diamond on every hit
				// A diamond drops on every hit, the final one included.
				Instantiate(diamond,new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, 8), transform.rotation);
				
				//while it se before 9th hit, keep destroying asteroids, 
				//on 10th hit explode a big asteroid
				if(BigAsteroidHealth > 1)
				{
					BigAsteroidHealth--;
					PaddleController.score++;
				}
				else
				{
					//big explosion
					Instantiate(bigExplosion,transform.position, transform.rotation);
					
					//add a point for winning the game
					PaddleController.score++;
					
					//destroy the collided asteroid
					GameObject go = GameObject.FindGameObjectWithTag("Bricks");
					Destroy(go);
				}
			}
			
		}
	}
	
	/// <summary>
	/// Once the ball is gone, the paddle's next check spends a life or ends the game.
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		//destroy the ball if we miss it
		Destroy(gameObject);
	}
	
	//simple animation
	public virtual void ChangeColor()
	{
		// The upper half of the screen shows ice and the lower half fire.
		if(transform.position.y > 0)
		{
			gameObject.renderer.material.SetTexture("_MainTex", ice);
		}
		else
		{
			gameObject.renderer.material.SetTexture("_MainTex", fire);
		}
	}
}

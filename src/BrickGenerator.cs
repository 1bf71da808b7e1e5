using UnityEngine;

public class BrickGenerator : MonoBehaviour
{
	//rigidbody variable that will hold the brick
	public Rigidbody brick;

	// Use this for initialization
	public virtual void Start()
	{
		//instync bricks from top to bottom on the screen, left to right
		for(int i = 0; i < 8; i = i+2)
		{
			for(int j = -10; j < 10; j = j+3)
			{	
				// Four rows at y 2, 4, 6 and 8 by seven columns at x -9 to 9 in steps of 3 make 28
				// asteroids at z 5.
				Instantiate(brick,new Vector3(j+1, i+2, 5), Quaternion.Euler(10,70 , 0));
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
}

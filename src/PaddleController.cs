using UnityEngine;

/// <summary>
/// Runs the paddle, lives, score, pause and the move between levels.
/// </summary>
public class PaddleController : MonoBehaviour
{
	//set the skin for our gui
	public GUISkin theme;
	
	//paddle speed
	public float moveSpeed;
	
	//set the start time to zero.
	public float startTime;
	
	//some global variables
	public static int score;
	public int lives = 3;
	
	//to stop the paddle on borders
	float leftMargin;
	float rightMargin;
	
	//pause variable
	bool pause;

	// Use this for initialization
	public virtual void Start()
	{
		//this part of the player stats is used in case we launch the
		//game again. If we have won, the player will input his initials
		//if not - he will start from first level
		if(Application.loadedLevel == 2)
		{
			// Scene 2 is a fresh game, so the saved score and lives are cleared too.
			score = 0;
			PlayerPrefs.SetInt("playerScore", 0);
			PlayerPrefs.SetInt("lives", 3);
		}
		else
		{
			//store all our data in player prefs
			score = PlayerPrefs.GetInt("playerScore");
			lives = PlayerPrefs.GetInt("lives");
			// One extra life per later level: a saved 2 starts the level with 3.
			lives++;
		}
		//set the startTime to the actual time
		startTime = Time.time;
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		//function for paddle movement
		MovePaddle();
		
		//allow to move faster
		FastForward();
		
		//check if there are any bricks left
		CheckForBricks();
		
		//check for the ball
		CheckForBall();
		
		//stop paddle on the border
		StopBorder();
		
		//pause the game
		DidPause();
		
		// Must stay after FastForward, which sets timeScale to 1 or 5 every frame and would undo
		// the pause. Update still runs at scale 0, so Escape can resume. Time.time stops, so the
		// launch delay waits too.
		if(pause == true)
		{
			Time.timeScale = 0;
		}
	}
	
	public virtual void FastForward()
	{
		if(Input.GetKey("f"))
		{
			Time.timeScale = 5.0f;
		}	
		else
		{
			Time.timeScale = 1.0f;
		}
	}
	
	public virtual void MovePaddle()
	{		
		//paddle movement
		transform.Translate(Vector3.left * Input.GetAxis("Horizontal") * moveSpeed * Time.deltaTime );
	}
	
	public virtual void CheckForBricks()
	{
		//check if there are any game object with tag Brick left
		if( !GameObject.FindGameObjectWithTag("Bricks") && !GameObject.FindGameObjectWithTag("Diamond"))
		{
			if( Application.loadedLevel == 2)
			{
				Application.LoadLevel(3);
			}
			
			if( Application.loadedLevel == 4 )
			{
				Application.LoadLevel(5);
			}
			if(Application.loadedLevel == 6)
			{
				Application.LoadLevel(10);
			}
			
		}
	}
	
	public virtual void CheckForBall()
	{
		//destroy the ball and allow it after 1 second
		if(( Time.time - startTime ) > 1 && !GameObject.FindGameObjectWithTag("Ball"))
		{
			//if there is more then one life, allow to shoot another ball
			if(lives > 1)
			{
				//decrese amount of lives
				lives--;
				
				//put lives in prefecenses so we launch the second level
				PlayerPrefs.SetInt("lives", lives);
				
				//launch the ball
				GameObject go = GameObject.FindGameObjectWithTag("BallGenerator");
				go.SendMessage("Shoot");
				
				startTime = Time.time;
			}
			else
			{
				//we lose launch game over scene
				Application.LoadLevel(11);
			}
		}
	}
	
	//handle the gui
	public virtual void OnGUI()
	{
		GUI.skin = theme;
		
		//highscore
		GUI.color = Color.blue;
		GUI.Label(new Rect(0,0,500,50), "Your high score: " + PlayerPrefs.GetInt("highScore"));
		
		//score
		GUI.color = Color.red;
		GUI.Label( new Rect(0,15,200,50), "Score: " + score);
		
		//amount of lives
		GUI.color = Color.blue;
		GUI.Label( new Rect(0,30,200,50), "Lives: " + lives);
		
		//pause instruction
		GUI.color = Color.red;
		if(pause == true)
		{
			GUI.Label(new Rect(0,45,200,50), "ESC - resume");
		}
		else
		{
			GUI.Label( new Rect(0,45,200,50), "ESC - pause");
		}
	}
	
	//when we will hit the smaller asteroid, we will get 1 point
	public virtual void Hit()
	{
		score++;
		// Saved on each point so the next level's Start can read it back.
		PlayerPrefs.SetInt("playerScore", score);
	}
	
	//when we catch a diamond, get 3 points
	public virtual void Collect()
	{
		score+=3;
		PlayerPrefs.SetInt("playerScore",score);
	}
	
	//stop paddle on the border
	public virtual void StopBorder()
	{
		//variable that will hold paddle position
		float MyPosition = transform.position.x;
		
		//get the size of the screen
		leftMargin = Camera.main.ScreenToWorldPoint( new Vector3(0, 0, 0 ) ).x;
		rightMargin = Camera.main.ScreenToWorldPoint( new Vector3 (Screen.width, 0, 0 ) ).x;
		
		//check the position x of the paddles if it is in borders
		if(MyPosition > rightMargin - renderer.bounds.size.x/2)
		{
			Vector3 position = transform.position;
			position.x = rightMargin - renderer.bounds.size.x/2;
			transform.position = position;
		}
		
		//same thing for the second border
		if(MyPosition < leftMargin + renderer.bounds.size.x/2)
		{
			Vector3 position = transform.position;
			position.x = leftMargin + renderer.bounds.size.x/2;
			transform.position = position;
		}
	}

	public virtual void DidPause()
	{
		// GetKeyDown fires once per press, so holding Escape toggles only once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			if(pause == true)
			{
				pause=false;
			}
			else
			{
				pause = true;
			}
		}
	}
}

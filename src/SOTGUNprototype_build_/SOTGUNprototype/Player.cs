/*
 * Drives a first-person player. Update ticks the timers and reads input. It casts a ray from the
 * screen centre to find a collectable or the exit door, and handles E to collect or leave.
 * FixedUpdate moves the CharacterController. LateUpdate turns the body and the camera from the
 * mouse plus a random breathing sway, and OnGUI draws the counter, the crosshair and the prompt.
 * Update and OnGUI share GVAR_ObjMSG, so the prompt shows only while something is under the ray.
 */
using UnityEngine;
 
[System.Serializable]

public class Player : MonoBehaviour 
{
	public static Player current;
	
	public float speed = 2.0f;			// Speed of walking
	private float jumpSpeed = 2.0f;		// How high will you jump
	private float gravity = 5.0f;		// Set your gravity
	/// <summary>
	/// Count of collected items; the exit opens at 13, and OnGUI shows it as n/13.
	/// </summary>
	public int GVAR_KeyAmnt=0;			// Amount of keys on level - TO MENU
	public string GVAR_ObjMSG=string.Empty; 
	/// <summary>
	/// Divisor for speed, set each grounded tick: 4 when walking and 1 when running.
	/// </summary>
	private int speedParam = 0;			// Parameter for "FixedUpdate()" 
	private bool speedRun = false;		// Just stupid parameter
	private float JumpTimer = 0.0f;		// Jump Timer
	private float SoundStepTimer = 0.0f;// StepsSound Timer
	private float BreathTimer = 0.0f;		// Breath Timer
	private int usingParam = 0; 		// Some Objects using param
	
	private Vector3 moveDirection = Vector3.zero;
	CollisionFlags flags;
	bool grounded = false;
	bool jumpKey;
	
	// SPEED PARAMETERS 
	private float xSpeed = 100.0f; 		// Mouse sensetivity X
	private float ySpeed = 60.0f;		// Mouse sensetivity Y
	private float angle = 0.0f; 		
	private float x = 0.0f;				// X
	private float y = 0.0f;				// Y
	
	// Soundz 
	public AudioClip soundStep;
	public AudioClip soundKey;
	GameObject modelDestr;				// Destroy Collectables &&  Weapons
	
	// Breath...
	private float BreathX;
	private float BreathY;
	public Texture2D sotgun1;
	public Texture2D sotgun2;
	
	
	void Start()
	{
		x=0.0f; y=0.0f; // Start position
		Cursor.visible = false;// Hidden Cursor
	}
	
	/// <summary>
	/// Counts each timer down only while it is positive, so it may end slightly below zero; callers
	/// test for &lt;= 0.
	/// </summary>
	void TimeRuning() // Move Timers
	{
		if(JumpTimer>0.0f) JumpTimer-=Time.deltaTime;
		if(BreathTimer>0.0f) BreathTimer-=Time.deltaTime;
		if(SoundStepTimer>0.0f) SoundStepTimer-=Time.deltaTime;
	}
	
	//============|| UPDATE \\=================
		void Update()
		{
			TimeRuning();
			// Latched with |= because a press seen in one Update can fall between physics ticks;
			// FixedUpdate clears it after its tick.
			jumpKey |= Input.GetButtonDown ("Jump");
			
			// Toggle Boost Speed
			if (Input.GetKeyDown(KeyCode.LeftShift))
			{
				if(!speedRun){ speedRun=true; }
				else speedRun=false; 
			}
			
			// Trace Objects ========= 
			modelDestr=null;
			GVAR_ObjMSG=string.Empty;
			usingParam=0;
			RaycastHit hit;
			Ray Ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			if (Physics.Raycast (Ray, out hit, 1))
			{
				if(hit.distance<3){// Исключает мигающие объекты
					if(hit.collider.tag == "TypItem") { // Keys
						GVAR_ObjMSG = "(E) Изучить голозапись";
						// Looks the hit object up by its collider's name so E can destroy it.
						modelDestr = GameObject.Find(hit.collider.name);
					}
					if(hit.collider.tag == "ExitDoor") 
					{ // EXIT
						if(GVAR_KeyAmnt<13) GVAR_ObjMSG = "(E) Чтобы покинуть Собор, нужно собрать необходимую информацию.";
							else { GVAR_ObjMSG = "(E) Покинуть Собор.";  usingParam = 1;  }
					}
	
				} 
	
			}
			
			// USING OBJECTS
			if (Input.GetKeyDown (KeyCode.E))
			{
				if(modelDestr!=null){
					GVAR_KeyAmnt++; 
					playSound(soundKey); 
					Destroy(modelDestr); // destroy teh Object
				}
				// usingParam is 1 only when the door is hit with 13 or more collected; the count
				// resets before scene index 1 loads.
				if(usingParam==1){ GVAR_KeyAmnt=0; Application.LoadLevel(1); } 
			}
			
			
			if (Input.GetKeyDown(KeyCode.F1)) Application.LoadLevel(0);
			if (Input.GetKeyDown(KeyCode.F2)) Application.Quit();
		}

	void playSound(AudioClip sndfile)
	{
		if (sndfile != null) {
			GameObject.Find("AudioTransl").GetComponent<AudioSource>().PlayOneShot(sndfile);
		}
	}	

	void FixedUpdate() 
	{	
		if (grounded) { 
			speedParam = 4;
			if(speedRun)  speedParam = 1;
			moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));// Move Vector

			moveDirection = transform.TransformDirection (moveDirection);
			// Example: with speed 2 this gives 0.5 units per second walking and 2 running.
			moveDirection *= speed / speedParam;// Speed
			
			if (jumpKey & JumpTimer<=0.0f) { 
				JumpTimer=0.6f;
				moveDirection.y = jumpSpeed;
			} 
			else if(Input.GetButton ("Vertical") || Input.GetButton ("Horizontal")){
				if(SoundStepTimer<=0.0f){
					// Running (divisor 1) plays a step every 0.5 s, walking every 0.9 s.
					if(speedParam<=2) { SoundStepTimer=0.5f; playSound(soundStep); }
					else { SoundStepTimer=0.9f; playSound(soundStep); }
				}
			}
		}
			
		// When grounded, y was just rebuilt as 0, so this gives a small downward push that keeps
		// CollidedBelow reported. In the air, y keeps falling and the horizontal motion keeps its
		// last grounded value.
		moveDirection.y -= gravity * Time.deltaTime;
		CharacterController controller = GetComponent<CharacterController>();
		flags = controller.Move(moveDirection * Time.deltaTime);// Move Controller
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		jumpKey = false;
	}
	
	void LateUpdate()// Mouse looking
	{
		//READ mouse sensitivity X/Y
		x += Input.GetAxis("Mouse X") * xSpeed * 0.015f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.015f;
		
		// Breath
		if(BreathTimer<=0.0f){ // Камера хватает воздух
			// A new random offset is chosen every 0.8 to 1.2 s and added to the look angles on
			// every frame until then, so the view drifts rather than jitters.
			BreathTimer=Random.Range(0.8f,1.2f);
		    BreathX = Random.Range(-0.02f, 0.02f);
            BreathY = Random.Range(-0.04f, 0.04f);
			
			if (BreathX == 0) BreathX = 0.1f;
			if (BreathY == 0) BreathY = 0.1f;
		}
		
       x += BreathX;
       y += BreathY;
		// End Breath
		
		angle = y;
		
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		// Pitch stays between -60 and 80 degrees; for example, a y of 95 becomes 80.
		y = Mathf.Clamp(angle , -60, 80);
		transform.rotation = Quaternion.Euler(0, x, 0);
		// The body only yaws, and the camera found by name takes both pitch and yaw.
		GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(y, x, 0);
		
	}

	void OnGUI()
	{
		if(GVAR_KeyAmnt>0){
			GUI.Label(new Rect(60, Screen.height-80, 200, 30), GVAR_KeyAmnt+"/13"); 
		}
		
		if(GVAR_ObjMSG!=string.Empty){
			// sotgun2 replaces the normal crosshair while a prompt is shown.
			GUI.DrawTexture(new Rect((Screen.width-28)/2,(Screen.height-28)/2, 28f, 28f), sotgun2);
			GUI.Label(new Rect(Screen.width/2+40, Screen.height/2-10, 200, 80), GVAR_ObjMSG); 
		}
		else{
			GUI.DrawTexture(new Rect((Screen.width-28)/2,(Screen.height-28)/2, 28f, 28f), sotgun1); // TRACE
		}
	}
}

/*
 * Runs one tap-driven runner through a level. Each frame, Update checks the ground with a line
 * cast, drives any moving platform or cannon the player is parked on, handles the tap, then reads
 * the current turn entry and checks for the finish. Trigger callbacks turn tagged colliders into
 * flags such as stopLeft, stopCanon or stopCanonGoMid, and player(), movePlat and canonPlat act on
 * them. turnEnum runs after player(), so the flags it sets from turnIndex take effect on the next
 * tap. On finish, the player stores the unlocked level in PlayerPrefs and passes scoring to
 * GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the runner from one tap per action. turnIndex walks the turn list, canonIndex the cannon
/// arrays, platformIndex the moving-platform arrays and rootCount walks rootLeft and rootRight; each
/// only increases, so every array must be ordered in the sequence the track meets them.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public GameObject[] tutorial;
	public GameObject[] movePlatform;
	public GameObject[] staticPlatform;
	[HideInInspector]
	int canonIndex;
	[HideInInspector]
	int platformIndex;
	public float moveSpeed;
	[HideInInspector]
	public int fix;
	[HideInInspector]
	public float zRotate;
	/// <summary>
	/// Set to 1 by the Finish trigger. Any non-zero value stops the normal forward movement in
	/// player().
	/// </summary>
	int fixFinish;
	float finishTimer;
	[HideInInspector]
	public bool tutCon, turnLeft90, turnRight90, turnLeft45, turnRight45;
	[HideInInspector]
	public bool cekTrigger, deathPlayer, beforePlay;
	bool hasFinished;
	bool result, leftRight90, leftRight45;
	/// <summary>
	/// Seconds since PlayerStop parked the player. movePlat starts sliding the platform once this
	/// passes 1.
	/// </summary>
	float timer;
	/// <summary>
	/// Seconds since a falling platform was touched. After 0.7 the platform leaves the ground
	/// layer.
	/// </summary>
	float timerDeath;
	float timerStart;
	/// <summary>
	/// Seconds spent waiting in a cannon. At 5, PlayerCanonStop fires Shoot itself.
	/// </summary>
	float timerCanon;
	RaycastHit2D hitInfo;
	public GameObject[] canonGoesUp;
	public GameObject[] canonPlatform;
	public GameObject[] staticPlatformLeft;
	public GameObject[] staticPlatformMid;
	public GameObject[] staticPlatformRight;
	public AudioSource jumpSound;
	public AudioSource deathSound;
	public AudioSource turnSound;
	public AudioSource finishSound;
	public AudioSource coinSound;
	public AudioSource starSound;
	public AudioSource movingTile;
	public AudioSource movingTileStop;
	public AudioSource canonJump;
	/// <summary>
	/// A frame counter shared by death and finish. A sound plays only while the count is 1, so each
	/// plays once.
	/// </summary>
	int deadSound;
	public Animator[] arrowAnim;
	public Animator[] canonAnim;
	public Animator[] animPlat;
	public Animator myAnimator;
	public Animator[] canon;
	public Animator[] canonBawah;
	public GameObject[] timerBar;
	public Animator[] timerBarAnim;
	public Image[] bar;
	public GameObject finishPanel;
	public GameObject partikel;
	[HideInInspector]
	public Rect rect;
	[HideInInspector]
	public int count;
	/// <summary>
	/// The tap position with y flipped to a top-left origin. Only x is read, to choose the left or
	/// right half of the screen.
	/// </summary>
	Vector2 mouse;
	int ranTurn;
	bool goJump;
	bool jumpCek;
	Coroutine jumpTime;
	bool deathPlat;
	string levelOpenKeyAct1 = "levelOpenAct1";
	[SerializeField]
	bool[] rootLeft, rootRight;
	public Transform rayStart, rayEnd;
	[HideInInspector]
	public bool stop, stopCanon, stopCek, stopCekCanon, stopGo, stopGoX, stopGoY,
	stopCanonGoLeft, stopCanonGoMid, stopCanonGoRight, shoot, enterCanon;
	public List<Turn> turn;
	[HideInInspector]
	public bool stopLeft, stopRight;
	public static PlayerScript curPlayer;
	[HideInInspector]
	public int cameraStopCounter;
	int rootCount;
	int turnIndex;

	private void Awake ()
	{
		// Starts the cannon timer bar green when the level has one.
		if(bar.Length>0){
			bar[0].color = Color.green;
		}
		curPlayer=this;
		// Arrow, platform and cannon animators stay frozen at speed 0 until PlayerStop or
		// PlayerCanonStop sets the matching one to 1.
		for (int i = 0; i < arrowAnim.Length; i++) {
			arrowAnim [i].speed = 0;
		}
		for (int i = 0; i < animPlat.Length; i++) {
			animPlat [i].speed = 0;
		}
		for (int i = 0; i < canonBawah.Length; i++) {
			canonBawah [i].speed = 0;
		}
		for (int i = 0; i < canon.Length; i++) {
			canon [i].speed = 0;
		}
		for (int i = 0; i < canonAnim.Length; i++) {
			canonAnim [i].speed = 0;
		}
		hasFinished = false;
		// A statusSFX of 0 turns every effect up and 1 mutes them. Any other value leaves the
		// volumes as set in the scene.
		if (PlayerPrefs.GetInt ("statusSFX") == 0) {
			jumpSound.volume = 100;
			deathSound.volume = 100;
			turnSound.volume = 100;
			coinSound.volume=100;
			starSound.volume = 100;
			finishSound.volume = 100;
			movingTile.volume = 100;
			movingTileStop.volume = 100;
			canonJump.volume = 100;
		} else if (PlayerPrefs.GetInt ("statusSFX") == 1) {
			jumpSound.volume = 0;
			deathSound.volume = 0;
			turnSound.volume = 0;
			coinSound.volume=0;
			starSound.volume = 0;
			finishSound.volume = 0;
			movingTile.volume = 0;
			movingTileStop.volume = 0;
			canonJump.volume = 0;
		}
		curPlayer=this;
		deathPlayer = false;
		cekTrigger = false;
		jumpCek = false;
		beforePlay = true;
		rect = new Rect (Screen.width / 5 * 4,0, Screen.width, Screen.height / 4 );
		}
		
	// Update is called once per frame
		 
	void Update () {
		mouse = new Vector2 (Input.mousePosition.x, Screen.height-Input.mousePosition.y);
		// deadCheck runs first, so the rest of the frame acts on this frame's ground result.
		deadCheck ();
		movePlat ();
		canonPlat ();
			player ();
			turnEnum ();
			checkHasFinished ();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Coins") {
			coinSound.Play ();
		}
		if (other.tag == "Stars") {
			starSound.Play ();
		}
		// Entering either trigger moves one entry down the turn list.
		if (other.tag == "stopLeft" || other.tag == "stopRight") {
			turnIndex += 1;
		}
		// deadCheck treats this as death once the cast misses, and movePlat drops the current
		// platform.
		if (other.tag == "OnColDestroy") {
			deathPlat = true;
		}
		if (other.tag == "tutorial") {
			tutorial [0].SetActive (true);
		}
		if (other.tag == "Finish") {
			hasFinished = true;
			fixFinish = 1;
			GameManager.curGameManager.CoinChange ();
			// Only raises the stored value, so replaying an earlier level never lowers it. With
			// curLevel 3 and a stored 2, the key becomes 4.
			if (PlayerPrefs.GetInt (levelOpenKeyAct1) < GameManager.curGameManager.curLevel + 1) {
				PlayerPrefs.SetInt (levelOpenKeyAct1, GameManager.curGameManager.curLevel + 1);
			}
		}
		// Each cannon landing refills the timer bar green for the next cannon, advances the turn
		// list and counts a camera stop. canonIndex still names the cannon just used until the
		// exit trigger raises it.
		if (other.tag == "stopCanonGoRight") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			// Snaps onto the current cannon's landing platform and negates its z rotation; the Y
			// variants below keep the sign as it is.
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformRight [canonIndex].transform.eulerAngles.z * -1);
			transform.position = new Vector2(staticPlatformRight[canonIndex].transform.position.x,staticPlatformRight[canonIndex].transform.position.y
			);
		}
		if (other.tag == "stopCanonGoLeft") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformLeft [canonIndex].transform.eulerAngles.z * -1);
			transform.position = new Vector2(staticPlatformLeft[canonIndex].transform.position.x,staticPlatformLeft[canonIndex].transform.position.y
			);
		}
		if (other.tag == "stopCanonGoMid") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformMid [canonIndex].transform.eulerAngles.z * -1);
			transform.position = new Vector2(staticPlatformMid[canonIndex].transform.position.x,staticPlatformMid[canonIndex].transform.position.y
			);
		}
		if (other.tag == "stopCanonGoRightY") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformRight [canonIndex].transform.eulerAngles.z * 1);
			transform.position = new Vector2(staticPlatformRight[canonIndex].transform.position.x,staticPlatformRight[canonIndex].transform.position.y
			);
		}
		if (other.tag == "stopCanonGoLeftY") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformLeft [canonIndex].transform.eulerAngles.z * 1);
			transform.position = new Vector2(staticPlatformLeft[canonIndex].transform.position.x,staticPlatformLeft[canonIndex].transform.position.y
			);
		}
		if (other.tag == "stopCanonGoMidY") {
			timerBarAnim [0].SetBool("end", true);
			timerCanon = 0;
			bar [0].fillAmount = 1;
			bar [0].color = Color.green;
			turnIndex += 1;
			cameraStopCounter+=1;
			transform.eulerAngles = new Vector3 (0, 0, staticPlatformMid [canonIndex].transform.eulerAngles.z * 1);
			transform.position = new Vector2(staticPlatformMid[canonIndex].transform.position.x,staticPlatformMid[canonIndex].transform.position.y
			);
		}
	}
	void OnTriggerExit2D(Collider2D other){
		// Leaving anything but a Fix collider clears every stop flag. OnTriggerStay2D raises them
		// again on each physics step while an overlap remains.
		if (other.tag != "Fix") {
			stopLeft = false;
			stopRight = false;
			stopCanon = false;
			stopGo = false;
			stopGoX = false;
			stopGoY = false;
		}
		if (other.tag == "stopGoX" || other.tag == "stopGoY") {
			count = 0;
		}
		// These exits advance turnIndex or rootCount without a tap.
		if (other.tag == "skipper") {
			turnIndex += 1;
		}
		if (other.tag == "skipRoot") {
			rootCount += 1;
		}
		// canonIndex rises here, on exit, so the snap in OnTriggerEnter2D still used the finished
		// cannon's platform.
		if (other.tag == "stopCanonGoLeft" || other.tag == "stopCanonGoLeftY") {
			timerCanon = 0;
			canonIndex += 1;
			stopCanonGoLeft = false;
		}
		if (other.tag == "stopCanonGoMid" || other.tag == "stopCanonGoMidY") {
			timerCanon = 0;
			canonIndex += 1;
			stopCanonGoMid = false;
		}
		if (other.tag == "stopCanonGoRight" || other.tag == "stopCanonGoRightY") {
			timerCanon = 0;
			canonIndex += 1;		
			stopCanonGoRight = false;
		}
	}
	void OnTriggerStay2D(Collider2D other){
		if (other.tag != "Coins") {
			cekTrigger = true;
		}
		// Flags are raised only while alive. The else-if chain sets at most one flag per collider.
		if (!deathPlayer) {
			if (other.tag == "stopLeft") {
				stopLeft = true;
			} else if (other.tag == "stopRight") {
				stopRight = true;
			} else if (other.tag == "stopCanon") {
				stopCanon = true;
			} else if (other.tag == "stopGoX") {
				stopGoX = true;
			} else if (other.tag == "stopGoY") {
				stopGoY = true;
			} else if (other.tag == "stopCanonGoLeft" || other.tag == "stopCanonGoLeftY") {
				stopCanonGoLeft = true;
			} else if (other.tag == "stopCanonGoRight" || other.tag == "stopCanonGoRightY") {
				stopCanonGoRight = true;
			} else if (other.tag == "stopCanonGoMid" || other.tag == "stopCanonGoMidY") {
				stopCanonGoMid = true;
			} 
		}
	}

	public void PlayerJump() {
		jumpCek = true;
		myAnimator.SetTrigger("jump");
	}

	public void PlayerStop() {
		// Any exception, for example platformIndex past the end of the platform arrays, is swallowed
		// and the rest of the stop is skipped.
		try{
			// Hides the trail, starts the platform's animator and parents the player to the
			// platform so it is carried along. Resetting timer starts the one-second wait in
			// movePlat.
			partikel.SetActive (false);
			animPlat [platformIndex].speed = 1f;
			myAnimator.SetBool ("idle", true);				
			transform.parent = movePlatform [platformIndex].transform;
			stopCek = true;
			timer = 0;
		}catch (System.Exception ex){
			
		}
	}
	public void PlayerCanonStop() {
		// canonPlat calls this every frame while parked, so these setup lines rerun each frame and
		// only timerCanon accumulates.
		try {
			timerBar [0].SetActive (true);
			timerBarAnim[0].SetBool("end", false);
			timerBarAnim [0].SetBool ("start", true);
			arrowAnim [canonIndex].speed = 1;
			canonGoesUp [canonIndex].GetComponent<SpriteRenderer> ().sortingOrder = -8;
			stopCekCanon = true;
			myAnimator.SetTrigger ("canon");
			canonBawah [canonIndex].speed = 1;
			canon [canonIndex].speed = 1;
			canonAnim [canonIndex].speed = 1;
			canon [canonIndex].SetTrigger ("canon");
			transform.position = new Vector2(canonPlatform[canonIndex].transform.position.x, canonPlatform[canonIndex].transform.position.y
			);
			transform.parent = canonPlatform [canonIndex].transform;
			timerCanon += Time.deltaTime;
			// The bar loses 0.2 per second, so from 1 it drops below 0.4 after 3 seconds and turns
			// red, and it reaches 0 as the 5-second shot fires.
			if (timerCanon >= 5) {
				Shoot ();
			} else if (timerCanon > 0 && timerCanon < 5) {
				
				bar [0].fillAmount -= 0.2f * Time.deltaTime;
				if (bar [0].fillAmount < 0.4f) {
					bar [0].color = new Color (255, 0, 0);
				}
			}
		} catch (System.Exception ex) {
		}
	}
	public void PlayerGo(){
		partikel.SetActive (true);
		myAnimator.SetBool ("idle", false);
		// Snaps the platform to its static counterpart's x (stopGoX) or y (stopGoY) before the
		// player leaves. platformIndex then names the next platform.
		if (stopGoX) {
			movePlatform [platformIndex].transform.position = new Vector2 (staticPlatform [platformIndex].transform.position.x, movePlatform [platformIndex].transform.position.y);
		} else if (stopGoY) {
			movePlatform [platformIndex].transform.position = new Vector2 (movePlatform [platformIndex].transform.position.x, staticPlatform [platformIndex].transform.position.y);
		}
		transform.parent = null;
		stopCek = false;
		platformIndex += 1;
	}
	/// <summary>
	/// Ends the cannon wait by hiding the bar, restoring the sprite order and unparenting the
	/// player. Setting shoot makes player() carry the player forward while ground is under it.
	/// </summary>
	public void Shoot(){
		timerBarAnim [0].SetBool ("start", false);
		canonGoesUp [canonIndex].GetComponent<SpriteRenderer> ().sortingOrder = -1;
		canon [canonIndex].speed = 1;
		canon [canonIndex].SetTrigger ("shoot");
		myAnimator.SetTrigger ("shoot");
		shoot = true;
		canonAnim [canonIndex].Stop ();
		transform.parent = null;
		timerBar [0].SetActive (false);
	}

	/// <summary>
	/// Called every frame inside a landing trigger. It clears shoot so normal running resumes, and
	/// it plays the fall animation.
	/// </summary>
	public void PlayerGoCanonLeft(){
		shoot = false;
		myAnimator.SetBool ("jatuh", true);
		stopCekCanon = false;
	}
	public void PlayerGoCanonMid(){
		shoot = false;
		myAnimator.SetBool ("jatuh", true);
		stopCekCanon = false;
		}
		public void PlayerGoCanonRight(){
		shoot = false;
		myAnimator.SetBool ("jatuh", true);
		stopCekCanon = false;
	}
	/// <summary>
	/// Clears jumpCek after waitTime and nulls jumpTime so the next jump can start a fresh
	/// coroutine. While jumpCek is set, taps are ignored and a missing ground hit does not kill.
	/// </summary>
	IEnumerator JumpTime(float waitTime){
		yield return new WaitForSeconds (waitTime);
		myAnimator.ResetTrigger("jump");
		jumpCek = false;
		jumpTime = null;
	}
	public void player(){
		// Outside a cannon, the cannon triggers are cleared each frame so a stale one does not
		// fire later.
		if (!stopCekCanon) {
			myAnimator.ResetTrigger ("shoot");
			myAnimator.ResetTrigger ("canon");
			myAnimator.SetBool ("jatuh", false);
		}
		// After a shot, the player moves forward only while the line cast finds ground.
		if (hitInfo&&shoot) {
			transform.Translate (Vector3.up * Time.deltaTime * moveSpeed);
		}
		// Being inside a landing trigger puts the cannon sprite at order 0 and ends the flight.
		if (stopCanonGoLeft) {
			canonGoesUp [canonIndex].GetComponent<SpriteRenderer> ().sortingOrder = 0;
			PlayerGoCanonLeft ();
		}
		if (stopCanonGoMid) {
			canonGoesUp [canonIndex].GetComponent<SpriteRenderer> ().sortingOrder = 0;
			PlayerGoCanonMid ();
		}
		if (stopCanonGoRight) {
			canonGoesUp [canonIndex].GetComponent<SpriteRenderer> ().sortingOrder = 0;
			PlayerGoCanonRight ();
		}
		if (!deathPlayer) {
			// Normal running needs no finish, beforePlay cleared, no parking on a platform or
			// cannon, and no flight from a cannon.
			if (fixFinish == 0 && !beforePlay && !stopCek && !stopCekCanon && !shoot) {
				timerStart += Time.deltaTime;
				// After half a second of running, the trail's sorting order is set to 0.
				if (timerStart > 0.5) {
					partikel.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = 0;
				}
				transform.Translate (Vector3.up * Time.deltaTime * moveSpeed);			

				myAnimator.enabled = true;
			}
		} else if (deathPlayer) {
			myAnimator.SetBool ("dead", true);
			for (int i = 0; i < timerBar.Length; i++) {
				timerBar [i].SetActive (false);
			}

		}else {
			myAnimator.enabled = true;
		}
		if (jumpCek && jumpTime == null) {
			// One coroutine a jump resets it 0.5 seconds later.
			jumpTime = StartCoroutine (JumpTime (0.5f));
		}
		// A tap counts only when alive, not flying, outside rect, past the start and not mid-jump.
		// Each accepted tap advances turnIndex first, but the actions below still use the flags
		// turnEnum set from the previous entry.
		if (!deathPlayer&&!shoot&&Input.GetMouseButtonDown (0) && !rect.Contains (Input.mousePosition) 
			&& !beforePlay && !jumpCek) {
			turnIndex += 1;
			if (!jumpCek&&!hasFinished) {
				if (goJump) {
					jumpSound.Play ();
					PlayerJump ();
				}
				if (stopLeft || stopRight) {
					movingTile.Play ();
					PlayerStop ();
					count += 1;
				}
				if (stopCanon) {
					canonJump.Play ();
					Shoot ();
				}
				if (count > 1) {
					movingTileStop.Play ();
					PlayerGo ();
				}
				if (leftRight90) {
					// The left half picks left. If that fork's table entry is true, turnIndex
					// moves one more, and rootCount steps on either way. At a simpang90 with
					// rootLeft[0] true, a left tap sets turnLeft90 and raises turnIndex by 2 in
					// all.
					if (mouse.x < Screen.width / 2) {
						turnSound.Play ();
						turnLeft90 = true;
						if (rootLeft [rootCount] == true) {
							turnIndex += 1;
						}
					} else {
						turnSound.Play ();
						turnRight90 = true;
						if (rootRight [rootCount] == true) {
							turnIndex += 1;
						}
					}
					rootCount += 1;
				}
				if (leftRight45) {
					if (mouse.x < Screen.width / 2) {
						turnSound.Play ();
						turnLeft45 = true;
						if (rootLeft [rootCount] == true) {
							turnIndex += 1;
						}
					} else {
						turnSound.Play ();
						turnRight45 = true;
						if (rootRight [rootCount] == true) {
							turnIndex += 1;
						}
					}
					rootCount += 1;
				}
				// A flag set by a fork above rotates in the same tap. zRotate keeps the running
				// sum, so right 90 then left 45 leaves it at -45.
				if (turnRight90) {
					turnSound.Play ();
					transform.Rotate (new Vector3 (transform.rotation.x, transform.rotation.y, -90f));
					zRotate -= 90;
				}

				if (turnRight45) {
					turnSound.Play ();
					transform.Rotate (new Vector3(transform.rotation.x, transform.rotation.y, -45f));
					zRotate -= 45;
				}
				if (turnLeft90) {
					turnSound.Play ();
					transform.Rotate (new Vector3 (transform.rotation.x, transform.rotation.y, 90));
					zRotate += 90;
				}
				if (turnLeft45) {
					turnSound.Play ();
					transform.Rotate (new Vector3 (transform.rotation.x, transform.rotation.y, 45));
					zRotate += 45;
				}
			}
		}
	}

	public void canonPlat(){
		// Keeps the cannon wait ticking each frame until Shoot sets shoot.
		if (stopCanon && !shoot) {
			PlayerCanonStop ();
		}
	}

	public void movePlat(){
		// After 0.7 seconds, the dropped platform moves to layer 0, Unity's Default layer, which
		// is outside the Lintasan mask that deadCheck casts against.
		if (deathPlat) {
			animPlat [platformIndex].SetBool ("jatuh", true);
			timerDeath += Time.deltaTime;
			if (timerDeath > 0.7f) {
				movePlatform [platformIndex].layer = 0;
			}
		}

		// One second after parking, the platform slides at 15 units per second. It goes left under
		// a stopRight trigger and right under stopLeft, and the player rides along as its child.
		if (stopCek) {
			timer += Time.deltaTime;
			if (timer > 1) {
				if (stopRight && !deathPlat) {
					movePlatform [platformIndex].transform.Translate (Vector2.left * Time.deltaTime * 15);
				}else if (stopLeft && !deathPlat) {
					movePlatform [platformIndex].transform.Translate (Vector2.right * Time.deltaTime * 15);
				}	
			}
		}
	}

	public void deadCheck(){
		if (!deathPlayer) {
			// The cast hits only the Lintasan layer, since 1 << layer builds a single-layer mask.
			// Once dead, the cast is not rerun, so the missing hit and the death persist.
			hitInfo = Physics2D.Linecast (rayStart.position, rayEnd.position, 1 << LayerMask.NameToLayer ("Lintasan"));

		}
		if (hitInfo) {
			deathPlayer = false;
		}else if ((!hitInfo&&!jumpCek)||deathPlat) {
			deadSound += 1;
			if (deadSound < 2) {
				deathSound.Play ();
			}
			shoot = false;
			deathPlayer = true;
		}
	}
	public void checkHasFinished(){
		// From 2 seconds after finishing, the panel, the star count from sumLightningScore and
		// ScoreChange are applied again every frame.
		if (hasFinished) {
			deadSound += 1;
			if (deadSound < 2) {
				finishSound.Play ();
			}
			myAnimator.SetBool ("finish", true);
			finishTimer += Time.deltaTime;
			if (finishTimer >= 2) {
					finishPanel.SetActive (true);
					GameManager.curGameManager.finishAnimator.SetBool ("finishIn", true);
					GameManager.curGameManager.finishAnimator.SetInteger("stars",GameManager.curGameManager.sumLightningScore);
					GameManager.curGameManager.ScoreChange ();
			}
		}
	}

	public enum Turn{left90, right90, left45, right45, jump, simpang90, simpang45, sentinel, empty};
	/// <summary>
	/// Each turn kind sets its own flag and clears the others, jump sets only goJump, and empty
	/// clears all. sentinel sets turnIndex back to 0, so the list starts over from its first entry.
	/// </summary>
	public void turnEnum(){
	if (turn [turnIndex] == Turn.left45) {
			turnLeft45 = true;
			turnRight45 = false;
			turnRight90 = false;
			turnLeft90 = false;
			leftRight90 = false;
			leftRight45 = false;
			goJump = false;
					}
	if (turn[turnIndex] == Turn.right90) {
			turnRight90 = true;
			turnLeft90 = false;
			turnLeft45 = false;
			turnRight45 = false;
			leftRight90 = false;
			leftRight45 = false;
			goJump = false;
					}
	if (turn [turnIndex] == Turn.right45) {
			turnRight45 = true;
			turnLeft45 = false;
			turnRight90 = false;
			turnLeft90 = false;
			leftRight90 = false;
			leftRight45 = false;
			goJump = false;
				}
	if (turn [turnIndex] == Turn.left90) {
			turnLeft90 = true;
			turnRight90 = false;
			turnRight45 = false;
			turnLeft45 = false;
			leftRight90 = false;
			leftRight45 = false;
			goJump = false;
			}
	if (turn [turnIndex] == Turn.simpang45) {
			leftRight45 = true;
			turnLeft90 = false;
			turnRight90 = false;
			turnRight45 = false;
			turnLeft45 = false;
			leftRight90 = false;
			goJump = false;
				}
	if (turn[turnIndex] == Turn.simpang90) {
			leftRight90 = true;
			turnLeft90 = false;
			turnRight90 = false;
			turnRight45 = false;
			turnLeft45 = false;
			leftRight45 = false;
			goJump = false;}
	if (turn[turnIndex] == Turn.jump) {
			goJump = true;
			leftRight90 = false;
			turnLeft90 = false;
			turnRight90 = false;
			turnRight45 = false;
			turnLeft45 = false;
			leftRight45 = false;
				}
	if (turn [turnIndex] == Turn.empty) {
			goJump = false;
			leftRight90 = false;
			turnLeft90 = false;
			turnRight90 = false;
			turnRight45 = false;
			turnLeft45 = false;
			leftRight45 = false;		}
	if(turn[turnIndex] == Turn.sentinel) {
			turnIndex = 0;
				}		
		}
}

/*
 * Runs one enemy as a state machine that sleeps off-screen, walks toward the centre in one-unit
 * steps, winds up a swing, and then either gets punched and falls or triggers the player's death.
 * Move advances the walk once per beat. TryToPunch resolves the swing. Update eases the mesh
 * toward positionOfTarget, or simulates the fall each frame until the enemy is back in Sleep.
 * CreateAnimatedMesh has to run before Wakeup, Update or Move, because they all use the animation
 * component it stores.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Enemies{

	enum State{
		Walk,
		Swing,
		Attack,
		Punched,
		Falldown,
		Fallground,
		Sleep
	}

	/// <summary>
	/// Starts as Sleep, and Wakeup is the only way back to Walk; both fall states end in Sleep once
	/// timerOfSleeping runs out.
	/// </summary>
	State state;

	Vector3 positionOfSleep;
	Vector3 position;
	Vector3 positionOfTarget;
	Vector3 velocityOfFalling;
	int direction;
	/// <summary>
	/// Lerp rate: each frame covers deltaTime*10 of the remaining gap, which is about a sixth at 60
	/// fps.
	/// </summary>
	int speedOfMovement = 10;
	/// <summary>
	/// Easing stops within this distance, so the enemy can rest up to 0.2 units short of its
	/// target.
	/// </summary>
	float minimalDistanceOfPosition = 0.2f;

	float timerOfMoveBeforeFall;
	float timerOfSleeping;

	GameObject animatedMeshObject;
	GameObject animatedShadowObject;

	Animation animatedMeshComponent;

	Vector3 initialScaleOfMesh;

	public EnemyCharacterController characterController;

	/// <summary>
	/// Alternates between 0 and 1 with each walk step; its value when the swing starts picks the
	/// left or the right attack set.
	/// </summary>
	int indexOfStep = 0;

	public string[] animation_walking = new string[]{"walk_0", "walk_1"};
	public string[] animation_left_attack = new string[]{"leftSwing_0", "leftAttack_0", "leftSwing_1", "leftAttack_1"};
	public string[] animation_right_attack = new string[]{"rightSwing_0", "rightAttack_0", "rightSwing_1", "rightAttack_1", "rightSwing_2", "rightAttack_2"};
	public string[] animation_fallgrounds = new string[]{"fallground_0", "fallground_1", "fallground_2", "fallground_3", "fallground_4", "fallground_5", "fallground_6"};
	public string[] animation_falldowns = new string[]{"falldown_0", "falldown_1", "falldown_2", "falldown_3"};

	string definedSwingAnimation;
	string definedAttackAnimation;

	/// <summary>
	/// Bonus code set by Wakeup: -1 means none, and 0, 1 or 2 match the red, yellow or blue cycle;
	/// TryToPunch applies it and RandomFalling clears it.
	/// </summary>
	public int bonus = -1;

	public Enemies( GameObject animatedSpriteOfCurrentEnemy) {
		state = State.Sleep;
		// Sleeping enemies wait at height 3 with a random x in [-4, 4], and CreateAnimatedMesh
		// later spawns the mesh there.
		positionOfSleep = new Vector3(UnityEngine.Random.Range(-4.0f, 4.0f), 3.0f, 0);
		positionOfTarget = position;
		position = positionOfSleep;
		animatedMeshObject = animatedSpriteOfCurrentEnemy;
	}

	public Vector3 Position {
		get {
			return this.position;
		}
		set {
			this.position = value;
			SyncAnimatedSpritePosition();
		}
	}

	public Vector3 Target {
		get {
			return this.positionOfTarget;
		}
		set {
			this.positionOfTarget = value;
		}
	}

	public int Direction {
		get {
			return this.direction;
		}
	}

	public void CreateAnimatedMesh() {
		// The instance is spawned with no parent, so the lossyScale read below equals the local
		// scale that Wakeup mirrors.
		GameObject instance = MonoBehaviour.Instantiate(animatedMeshObject, position, Quaternion.identity);
		animatedMeshComponent = instance.GetComponent<Animation>();
		initialScaleOfMesh = animatedMeshComponent.transform.lossyScale;

		// The shadow is a child of the spawned mesh, so deactivating the mesh in Sleep also hides
		// it; if the path is missing, the next line throws.
		Transform child = instance.transform.FindChild("Player002/enemy_Shadow");

		animatedShadowObject = child.gameObject;

		characterController = instance.GetComponent<EnemyCharacterController>();

		animatedMeshComponent.gameObject.SetActive(false);
		animatedShadowObject.SetActive(false);
	}

	public void DeleteAnimatedMesh() {
		if (animatedMeshComponent != null) {
			GameObject.Destroy(animatedMeshComponent.gameObject);
			animatedMeshObject = null;
			animatedShadowObject = null;
		}
	}

	private void ReachingTargetPosition() {
		// There is no snap to the target: at 60 fps a 1-unit gap shrinks to about 0.83, then 0.69,
		// and so on until it is under 0.2.
		if ( Vector3.Distance(positionOfTarget, position) > minimalDistanceOfPosition ) {
			position = Vector3.Lerp(position, positionOfTarget, Time.deltaTime * speedOfMovement);
			animatedMeshComponent.transform.position = position;
		}
	}

	private void SyncAnimatedSpritePosition() {
		animatedMeshComponent.transform.position = position;
	}

	/// <summary>
	/// A falling player knocks down only walking or swinging enemies within 1 unit whose direction
	/// differs from the one passed in.
	/// </summary>
	public void CollisionsWithFallingPlayer(Vector3 positionOfFallingPlayer, int _direction) {
		if ( state == State.Walk || state == State.Swing ) {
			if ( Vector3.Distance(position, positionOfFallingPlayer) < 1.0f && direction != _direction ) {
				RandomFalling();
			}
		}
	}
	
	public void Update() {
		
		switch(state) {

		case State.Walk:
			this.ReachingTargetPosition();
			break;
			
		case State.Swing:
			this.ReachingTargetPosition();
			break;
			
		case State.Attack:
			this.ReachingTargetPosition();
			break;
			
		case State.Punched:
			// Wakeup sets this timer to 0.03 s, so a punched enemy keeps sliding toward x = 0 for
			// a couple of frames before it falls.
			timerOfMoveBeforeFall -= Time.deltaTime;
			this.ReachingTargetPosition();
			
			if (timerOfMoveBeforeFall <= 0 ) {
				RandomFalling();
			}
			break;
			
		case State.Falldown:
			// Gravity of 20 units/s² acts on the upward launch from RandomFalling, so a vertical
			// speed of 4 turns negative after 0.2 s.
			velocityOfFalling.y -= 20 * Time.deltaTime;
			position += velocityOfFalling*Time.deltaTime;
			SyncAnimatedSpritePosition();
			timerOfSleeping -= Time.deltaTime;
			
			if (timerOfSleeping < 0) {
				Sleep();
			}
			break;
			
		case State.Fallground:
			// Damps the horizontal slide by about 5 percent per frame at 60 fps (factor 1 - 0.05).
			velocityOfFalling *= 1 - Time.deltaTime * 3.0f;
			position += velocityOfFalling*Time.deltaTime;
			SyncAnimatedSpritePosition();
			timerOfSleeping -= Time.deltaTime;
			
			if (timerOfSleeping < 0) {
				Sleep();
			}
			break;
		}
		
	}

	private void RandomFalling() {
		characterController.HideCycle ();
		bonus = -1;

		// Integer Range excludes its upper bound, giving 0, 1 or 2: one chance in three of sliding
		// along the ground and two in three of being knocked up and back.
		int typeOfFalling = UnityEngine.Random.Range(0, 3);

		if ( typeOfFalling == 0 ) {
			
			state = State.Fallground;
			// Pushed opposite to its walking direction at 7 to 10 units per second.
			velocityOfFalling = new Vector3(-direction*UnityEngine.Random.Range(7, 11), 0, 0);
			animatedMeshComponent.Play( animation_fallgrounds[ UnityEngine.Random.Range(0, animation_fallgrounds.Length) ] );
		
		}	else {
			
			state = State.Falldown;
			velocityOfFalling = new Vector3(-direction*4, 4, -2);
			animatedMeshComponent.Play( animation_falldowns[ UnityEngine.Random.Range(0, animation_falldowns.Length) ] );
			// The shadow is hidden only in this airborne case; during the ground slide it stays
			// visible until Sleep deactivates the mesh.
			animatedShadowObject.SetActive(false);
			
		}
	}

	public bool GetSwingState() {
		if ( state == State.Swing ) {
			return true;
		}
		else {
			return false;
		}
	}

	private void WalkingAnimation() {
		animatedMeshComponent.Play(animation_walking[indexOfStep]);
		indexOfStep = 1-indexOfStep;
	}

	private void SwingForAttackAnimation() {

		if ( indexOfStep == 0 ) {
			
			// The lists hold swing and attack names in pairs, so an even index picks a swing and
			// index+1 its attack. For the right list, Range(0, 3)*2 gives 0, 2 or 4. Both lists
			// must keep this even-length pairing.
			int indexOfSwing = UnityEngine.Random.Range(0, animation_left_attack.Length/2) * 2;
			
			definedSwingAnimation 	= animation_left_attack[indexOfSwing];
			definedAttackAnimation	= animation_left_attack[indexOfSwing+1];
			
		}	else {
			
			int indexOfSwing = UnityEngine.Random.Range(0, animation_right_attack.Length/2) * 2;
			
			definedSwingAnimation 	= animation_right_attack[indexOfSwing];
			definedAttackAnimation	= animation_right_attack[indexOfSwing+1];
		}
		
		animatedMeshComponent.Play( definedSwingAnimation );

	}

	private void AttackAnimation() {
		animatedMeshComponent.Play(definedAttackAnimation);
	}

	public void Move() {
		switch (state) {
		case State.Walk:
			// Each beat moves the target one unit along direction, and Update eases the mesh
			// there.
			positionOfTarget.x += direction;

			// The cast truncates, so any |x| below 2 starts the swing. Starting from x = -3 with
			// direction 1, the target goes to -2 (walk) and then to -1 (swing).
			if ( (int)Mathf.Abs(positionOfTarget.x) > 1 ) {
				state = State.Walk;
				WalkingAnimation();

			}	else {
				state = State.Swing;
				SwingForAttackAnimation();

			}
				
			break;
			
		case State.Attack:
			// After the player's death, the enemy closes in to x = 0 and plays the attack stored
			// by SwingForAttackAnimation.
			positionOfTarget.x = 0;
			AttackAnimation();

			break;
		}
	}

	public void TryToPunch(int directionOfPunch, bool isAdrenalinEnds) {
		if ( state == State.Swing ) {
			// The punch lands only when its direction differs from the enemy's and isAdrenalinEnds
			// is false; any other punch during Swing kills the player.
			if ( direction != directionOfPunch && !isAdrenalinEnds ) {

				if ( bonus > -1 ) {
					// These codes match the cycle colours set in Wakeup: 0 is red, 1 is yellow and
					// 2 is blue.
					switch ( bonus ) {
					case 0:
						ActivateBonus_StaminaUp();
						break;
					case 1:
						ActivateBonus_Combo();
						break;
					case 2:
						ActivateBonus_StaminaFreeze();
						break;
					}
				}

				state = State.Punched;
				Collector.playerComponent.Procedure_Of_Rules();
				// Pulls the punched enemy to x = 0 while Update counts down to RandomFalling.
				positionOfTarget.x = 0;

			}	else {
				Collector.playerComponent.Initiate_Player_Death( direction );
				Collector.GameplayComponent.OnPlayerDeath();
				state = State.Attack;
			}
		}
	}

	void ActivateBonus_Combo(){
		Collector.soundComponent.Play_Bonus_Combo ();

		Debug.Log ("Bonus Combo");

		Collector.GameplayComponent.playerComponent.Start_Bonus_Combo();
	}
	
	void ActivateBonus_StaminaUp(){
		Collector.soundComponent.Play_Bonus_Adrenalin ();
		
		Debug.Log ("Bonus Stamina Up");
		
		Collector.GameplayComponent.playerComponent.Start_Bonus_StaminaAdd();
	}
	
	void ActivateBonus_StaminaFreeze(){
		Collector.soundComponent.Play_Bonus_Freeze ();
		
		Debug.Log ("Bonus Stamina Freeze");
		
		Collector.GameplayComponent.playerComponent.Start_Bonus_StaminaFreeze();
	}

	public int GetEnemyDirection() {
		return direction;
	}

	public bool IsClosestEnemy() {
		if ( state == State.Swing ) {
			return true;
		} else {
			return false;
		}
	}

	public void Wakeup( Vector3 positionOfAwake, int directionOfAwake ) {
		// Range(0, 2) yields 0 or 1, so the first walking foot is random.
		indexOfStep = UnityEngine.Random.Range(0, 2);

		state = State.Walk;
		direction = directionOfAwake;
		position = positionOfAwake;
		SyncAnimatedSpritePosition();
		positionOfTarget = position;
		// Fresh timers for this life: 0.03 s from punch to fall and 1 s from fall to Sleep.
		timerOfMoveBeforeFall = 0.03f;
		timerOfSleeping = 1;
		// Mirrors the mesh by facing: direction 1 gives a negative x scale, and -1 keeps the
		// prefab's orientation.
		animatedMeshComponent.transform.localScale = new Vector3(initialScaleOfMesh.x*(-directionOfAwake), initialScaleOfMesh.y, initialScaleOfMesh.z);

		animatedMeshComponent.gameObject.SetActive(true);
		animatedShadowObject.SetActive(true);

		int plannedBonus = Collector.BonusComponent.Evaluate ();

		if ( plannedBonus > -1 ) {
			bonus = plannedBonus;

			switch (plannedBonus) {
				case 0: characterController.ShowCycleRed();
					break;
				case 1: characterController.ShowCycleYellow();
					break;
				case 2: characterController.ShowCycleBlue();
					break;
			}
		}	else {
			characterController.HideCycle();
			bonus = -1;
		}

		characterController.OnRespawn ();
	}

	public void Sleep() {
		animatedMeshComponent.gameObject.SetActive(false);
		state = State.Sleep;
	}

	public void Draw() {
	
		switch(state) {
			case State.Walk:
				Gizmos.color = Color.white;
				break;
			case State.Swing:
				Gizmos.color = Color.yellow;
				break;
			case State.Sleep:
				Gizmos.color = Color.black;
				break;
			case State.Attack:
				Gizmos.color = Color.red;
				break;
			case State.Punched:
				Gizmos.color = Color.green;
				break;
			case State.Falldown:
				Gizmos.color = Color.blue;
				break;
			case State.Fallground:
				Gizmos.color = Color.blue;
				break;
		}

		// Gizmos draw only when called from a gizmo drawing callback; the cube's colour shows the
		// current state.
		Gizmos.DrawWireCube(position, new Vector3(0.2f, 0.2f, 0.2f));
	}

}

/*
 * Drives the player's vehicle on each physics step from the on-screen buttons or, on platform 0,
 * the A and D keys. Start loads the saved vehicle and upgrade levels and finds the trunk body,
 * both wheel joints and the crank hinge. SetControls then turns those levels into motor speed,
 * torques and mass. The button handlers and the keyboard poll both set the gas and brake flags,
 * and FixedUpdate reads them to apply trunk torque and set the three joint motors.
 * WorldController's playerCrashed flag stops all driving and the speed display, and the gas
 * handlers copy their state into its gasButtonDown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
	/// <summary>
	/// 1 for the Windows player, 2 for the iPhone player and 0 otherwise; only 0 turns on keyboard
	/// polling in FixedUpdate.
	/// </summary>
	int platform;
	GameObject worldController;
	int frames = 0;
	/// <summary>
	/// True on fixed steps whose count is a multiple of 10; it limits how often the speed label is
	/// refreshed.
	/// </summary>
	bool jokaKymmenesFrame=true;
	string levelpath;
	string vehicleselection;
	GameObject trunk;
	GameObject rearWheel;
	GameObject frontWheel;
	Rigidbody2D rigidBody;
	bool onAir;
	float carAngle;
	/// <summary>
	/// The sum of the trunk's absolute x and y velocity, not the vector length: a velocity of (3,
	/// -4) gives 7, not 5.
	/// </summary>
	public float speed;
	float trunkSpeedMultiplier = 1f;
	float speedX;
	float speedY;
	float stoppedTime;
	bool exploded;
	public Text speedText;
	/// <summary>
	/// Set while an on-screen button is held so the keyboard poll does not overwrite the button
	/// flags; releasing either button clears it.
	/// </summary>
	bool uiButtonsUsed;
	bool gasButtonDownBool;
	bool brakeButtonDownBool;
	WheelJoint2D rearWheelJoint;
	/// <summary>
	/// JointMotor2D is a struct, so these are copies and each change takes effect only once it is
	/// written back through the joint's motor property.
	/// </summary>
	JointMotor2D jointRearMotor;
	WheelJoint2D frontWheelJoint;
	JointMotor2D jointFrontMotor;
	HingeJoint2D crankJoint;
	JointMotor2D jointCrank;
	public GameObject buttonBrake;
	public GameObject buttonGas;
	int powerLevel;
	int tiresLevel;
	int weightLevel;
	int speedLevel;
	//UPGRADES
	int motorSpeed;
	float weight;
	float motorTorque;
	float trunkTorque;

	// Use this for initialization
	void Start () 
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			platform = 1;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			platform = 2;
		} else {
			platform = 0;
		}
		worldController = GameObject.Find ("WorldController");
		// Must run before the Find below, because the trunk's name is built from the loaded
		// vehicleselection.
		LoadSettings ();
		trunk = GameObject.Find ("trunk_" + vehicleselection);
		rigidBody = trunk.GetComponent<Rigidbody2D>();
		rearWheel = GameObject.Find ("wheel_r");
		frontWheel = GameObject.Find ("wheel_f");
		// The rear and front wheel joints are told apart only by their order among the trunk's
		// WheelJoint2D components.
		rearWheelJoint = trunk.GetComponents<WheelJoint2D> () [0];
		jointRearMotor = rearWheelJoint.motor;
		frontWheelJoint = trunk.GetComponents<WheelJoint2D> () [1];
		jointFrontMotor = frontWheelJoint.motor;
		crankJoint = trunk.GetComponent<HingeJoint2D> ();
		jointCrank =crankJoint.motor;
		// Needs rigidBody and both wheels found above, since it sets their masses.
		SetControls();
	}
	void SetControls()
	{
		//standard settings
		motorSpeed = 800;
		weight = 1f;
		trunkTorque = 40f;
		// Names not listed keep the defaults above. Example for Jobo with speedLevel 3,
		// weightLevel 5 and powerLevel 2: motorSpeed 750, weight 1.0, motorTorque 30.6 and
		// trunkTorque 36.1.
		if (vehicleselection.Equals ("Jobo")) {
			motorSpeed = 600 + speedLevel * 50;
			weight = 1.2f - weightLevel * 0.04f;
			motorTorque = 28f + powerLevel * 1.3f;
			trunkTorque = 37f - powerLevel * 0.45f;
		} else if (vehicleselection.Equals ("Vintage")) {
			motorSpeed = 650 + speedLevel * 50;
			weight = 1.1f - weightLevel * 0.04f;
			motorTorque = 29 + powerLevel * 3f;
			trunkTorque = 33f - powerLevel * 0.3f;
		} else if (vehicleselection.Equals ("City")) {
			motorSpeed = 700 + speedLevel * 50;
			weight = 1.1f - weightLevel * 0.04f;
			motorTorque = 34 + powerLevel * 2f;
			trunkTorque = 28f - powerLevel * 0.4f;
		} else if (vehicleselection.Equals ("Hybrid")) {
			motorSpeed = 750 + speedLevel * 50;
			weight = 1f - weightLevel * 0.04f;
			motorTorque = 32 + powerLevel * 2f;
			trunkTorque = 30f - powerLevel * 0.6f;
		} else if (vehicleselection.Equals ("Ultimate")) {
			motorSpeed = 800 + speedLevel * 50;
			weight = 1f - weightLevel * 0.04f;
			motorTorque = 34 + powerLevel * 2;
			trunkTorque = 27f - powerLevel * 0.6f;
		} else if (vehicleselection.Equals ("Ultra")) {
			motorSpeed = 900 + speedLevel * 70;
			weight = 0.8f - weightLevel * 0.03f;
			motorTorque = 38 + powerLevel * 1f;
			trunkTorque = 21f - powerLevel * 0.5f;
		} else if (vehicleselection.Equals ("Fatbike")) {
			motorSpeed = 700 + speedLevel * 20;
			weight = 0.75f - weightLevel * 0.03f;
			motorTorque = 40 + powerLevel * 1f;
			trunkTorque = 21f - powerLevel * 0.5f;
		}
		// The trunk and both wheels get the same mass.
		rigidBody.mass = weight;
		rearWheel.GetComponent<Rigidbody2D>().mass = weight;
		frontWheel.GetComponent<Rigidbody2D>().mass = weight;
	}
	public void gasButtonDown()
	{
		uiButtonsUsed = true;
		gasButtonDownBool = true;
		// Only the gas state is copied to WorldController; the brake handlers do not touch it.
		worldController.GetComponent<WorldController> ().gasButtonDown = true;
		// A pressed button shrinks to height 230 and returns to 270 on release; the keyboard poll
		// uses the same sizes.
		buttonGas.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 230f);
	}
	public void gasButtonUp()
	{
		uiButtonsUsed = false;
		gasButtonDownBool = false;
		worldController.GetComponent<WorldController> ().gasButtonDown = false;
		buttonGas.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 270f);
	}
	public void brakeButtonDown()
	{
		uiButtonsUsed = true;
		brakeButtonDownBool = true;
		buttonBrake.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 230f);
	}
	public void brakeButtonUp()
	{
		uiButtonsUsed = false;
		brakeButtonDownBool = false;
		buttonBrake.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 270f);
	}
	void FixedUpdate () 
	{

		frames++;
		if (frames % 10 == 0) {
			jokaKymmenesFrame = true;
		} else {
			jokaKymmenesFrame = false;
		}

		if (platform == 0)
		{
			if (uiButtonsUsed == false)
			{
				// A acts as brake and D as gas; both flags and both button sizes are rewritten on
				// every step while no on-screen button is held.
				if (Input.GetKey (KeyCode.A)) {
					brakeButtonDownBool = true;
					buttonBrake.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 230f);
				} else {
					brakeButtonDownBool = false;
					buttonBrake.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 270f);
				}
				if (Input.GetKey (KeyCode.D)) {
					gasButtonDownBool = true;
					buttonGas.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 230f);
				} else {
					gasButtonDownBool = false;
					buttonGas.GetComponent<RectTransform> ().sizeDelta = new Vector2 (285f, 270f);
				}
			}
		}
		speedX = rigidBody.velocity.x;
		speedY = rigidBody.velocity.y;
		speed = Math.Abs (rigidBody.velocity.x) + Math.Abs (rigidBody.velocity.y);
		if (worldController.GetComponent<WorldController> ().playerCrashed == false) {
			carAngle = trunk.transform.eulerAngles.z;
		
			if (jokaKymmenesFrame) {
				// Rounded to two decimals and refreshed only on every tenth step.
				speedText.text = string.Empty + (Math.Round (speed, 2));
			}
		}
		// Grows with forward x speed and turns negative below about -6.67: speedX 4 gives 1.6, and
		// speedX -10 gives -0.5, which reverses the trunk torque.
		trunkSpeedMultiplier = 1f + speedX * 0.15f;
		if (worldController.GetComponent<WorldController> ().playerCrashed == false) 
		{
				if (gasButtonDownBool == true) {
				// The rear wheel is driven toward -motorSpeed with motorTorque only until its
				// joint speed reaches that target. The front wheel is left free and the crank
				// hinge turns at -400.
				rigidBody.AddTorque (trunkTorque * trunkSpeedMultiplier);
				
				jointRearMotor.motorSpeed = -motorSpeed;
				if (rearWheelJoint.jointSpeed > -motorSpeed) {
					jointRearMotor.maxMotorTorque = motorTorque;
						
					} else {
						jointRearMotor.maxMotorTorque = 0;
					}
					rearWheelJoint.motor = jointRearMotor;
					jointFrontMotor.motorSpeed = 0;
					jointFrontMotor.maxMotorTorque = 0;
					frontWheelJoint.motor = jointFrontMotor;
					jointCrank.motorSpeed = -400;
					jointCrank.maxMotorTorque = 50;
					crankJoint.motor = jointCrank;
					
					
				} else if (brakeButtonDownBool == true) {
					// Tilts the trunk the opposite way, then sets the rear motor toward 600 with
					// torque 40 until it gets there.
					rigidBody.AddTorque (-trunkTorque * trunkSpeedMultiplier);
					
					jointRearMotor.motorSpeed = 600;
					if (rearWheelJoint.jointSpeed < 600) {
						jointRearMotor.maxMotorTorque = 40;
					} else {
						jointRearMotor.maxMotorTorque = 0;
					}
					rearWheelJoint.motor = jointRearMotor;
					
					//brake, but not going back - too fast
					if (speedX >= 0) {
						// When x speed is not negative, the brake values above are replaced: the
						// rear, front and crank motors all hold speed 0 with torque 50, which
						// locks the wheels.
						jointRearMotor.motorSpeed = 0;
						jointRearMotor.maxMotorTorque = 50;
						rearWheelJoint.motor = jointRearMotor;
						jointFrontMotor.motorSpeed = 0;
						jointFrontMotor.maxMotorTorque = 50;
						frontWheelJoint.motor = jointFrontMotor;
						jointCrank.motorSpeed = 0;
						jointCrank.maxMotorTorque = 50;
						crankJoint.motor = jointCrank;
				} else {
						// While moving backward in x, the rear motor keeps its target of 600, the
						// front wheel is left free and the crank turns at 200.
						jointFrontMotor.motorSpeed = 0;
						jointFrontMotor.maxMotorTorque = 0;
						frontWheelJoint.motor = jointFrontMotor;
						jointCrank.motorSpeed = 200;
						jointCrank.maxMotorTorque = 50;
						crankJoint.motor = jointCrank;
					}
				} else {
					// With neither flag set, all three motors get zero torque, so the wheels roll
					// freely.
					rigidBody.AddTorque (0);
					jointRearMotor.motorSpeed = 0;
					jointRearMotor.maxMotorTorque = 0;
					rearWheelJoint.motor = jointRearMotor;
					jointFrontMotor.motorSpeed = 0;
					jointFrontMotor.maxMotorTorque = 0;
					frontWheelJoint.motor = jointFrontMotor;
					jointCrank.motorSpeed = 0;
					jointCrank.maxMotorTorque = 0;
					crankJoint.motor = jointCrank;
				
				}
			}
	}
	void LoadSettings()
	{
		// Load refreshes the manager's values before they are copied into this component.
		PlayerPrefsManager.instance.Load ();
		levelpath = PlayerPrefsManager.instance.GetLevelPath ();
		vehicleselection = PlayerPrefsManager.instance.vehicleselection;
		powerLevel = PlayerPrefsManager.instance.powerLevel;
		tiresLevel = PlayerPrefsManager.instance.tiresLevel;
		weightLevel = PlayerPrefsManager.instance.weightLevel;
		speedLevel = PlayerPrefsManager.instance.speedLevel;
	}
}

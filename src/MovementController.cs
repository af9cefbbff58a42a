using UnityEngine;

//This class contain animation functions of the object.
public class MovementController : MonoBehaviour {
	
	public float fMaxSpeed = 10f;									//Maximum speed of the object
	public float fAccelation = 10f;									//Accelation of the object
	public float fRotateionSpeed = 1f;								//Object turning speed
	
	public GameObject objFollowTarget;								
	public GameObject objLookAtTarget;
	
	private Vector2 vecMoveAmount = new Vector2();					//The actual amount the object will move in each update
	private Vector2 vecMoveAccel = new Vector2();					//Acceleration of the object
	
	public Vector3 vecMoveTarget;
	
	public bool bStop = true;
	public bool bMoveToTarget = false;								//To use the object to move towards the target
	public bool bMoveToDirection = false;							//To use the object moving forward or in one direction
	public bool bXAxis = true;
	public bool bYAxis = true;
	
	public bool bFollowTarget = false;								//If the target is not fixed, move the object to the target coordinates of the Target object
	public bool bLookAtTarget = false;								//If the target is not fixed, change the object facing direction to the Target
	
	public bool bRotatetoDirection = false;							//Change the object facing direction to the current movement direction
	
	/// <summary>
	/// Starts at an unlikely point, so the first MoveToTarget call differs from it and sets up
	/// direction and speed state.
	/// </summary>
	private Vector3 vecPreviousTarget = new Vector3(999.0f,999.0f,999.0f);
	private float fPreviousMaxSpeed = 0;							//Previous maximum speed of the object
	private float fPreviousAccelationDistance = 0;					//Previous distance from the object to target when calculate for the movement of the object.
	private float fCloseDist = 10;
	private float fStopDist = 1f;									//Close approximation for the current position of the object w/ the target to min movement of the object
		
	private Vector3 vecDirection;									//To use the object to move in a fixed direction
	
	//Call Back 
	private OnCompleteCommand OnCallBack = null;
	
	void Start () {
		if(null != objFollowTarget)
		{
			vecMoveTarget = objFollowTarget.transform.position;		//Set the target movement coordinate to the target coordinates at the start of the game
		}
	}
	
	public void SetTarget(Vector3 vecTarget)
	{
		vecMoveTarget = vecTarget;									//Set the target to move to
	}
	
	public void SetTarget(GameObject objTarget)
	{
		if(null == objTarget)
		{
			return ;
		}
		objFollowTarget = objTarget;								//Set the target to move to as a Game object coordinates
	}
	
	public void SetDirection(Vector3 vecTarget)
	{
		// A vector of length 1, within float rounding, is kept as a direction; anything else is a
		// world point aimed at from the current position.
		if(Mathf.Approximately(vecTarget.magnitude, 1))
		{
			vecDirection = vecTarget;
		}
		else
		{
			Vector3 vecMove = vecTarget - gameObject.transform.position;
			vecDirection = vecMove.normalized;
		}
	}
	
	public void SetCallback(OnCompleteCommand onCmd)
	{
		if(onCmd == null)
		{
			return ;
		}
		OnCallBack = onCmd;
	}
	
	//Update is called once per frame
	void Update () {
		
	}
	
	//FixedUpdate is called a constant rate
	void FixedUpdate () {
		
		// bStop starts true, so a caller must clear it before anything moves or turns.
		if(bStop)
			return;
		
		if(bMoveToTarget)
		{
			// objFollowTarget must be set whenever bFollowTarget is on, since it is read every
			// step here.
			if(bFollowTarget)
				vecMoveTarget = objFollowTarget.transform.position;
			
			MoveToTarget(vecMoveTarget);
		}
		//No target and just goes on the way it was facing
		else if(bMoveToDirection)
		{
			MoveToDirection(vecDirection);
		}
		
		//Change the object facing direction
		if(bLookAtTarget && null != objLookAtTarget)
		{
			LookAtTarget(objLookAtTarget.transform.position);
		}
		//Make the object rotate to the direction of the movement	
		else if(bRotatetoDirection)
		{
			RotateObject(vecMoveAmount);
		}
	}
	
	private void MoveToTarget(Vector3 vecTarget){
		
		//Move the object in fix direction
		if(bXAxis && !bYAxis){
			// Pinning one coordinate to the current position keeps distance and direction on the
			// other axis only; with both axes off nothing moves.
			vecTarget.y = gameObject.transform.position.y;
		}
		else if(!bXAxis && bYAxis){
			vecTarget.x = gameObject.transform.position.x;
		}
		else if(!bXAxis && !bYAxis)
		{
			return ;
		}
		
		//When the target Destination has changed, takes into account the new direction of the object to calculate 
		//the amount of acceleration in each interval
		if(vecPreviousTarget != vecTarget)
		{
			fPreviousMaxSpeed = 0;
			fPreviousAccelationDistance = 0;
			vecPreviousTarget = vecTarget;
			vecDirection = vecTarget - gameObject.transform.position;
			// Keeps the current speed but turns it toward the new target, so a retarget does not
			// restart from zero.
			vecMoveAmount = vecDirection.normalized * (vecMoveAmount).magnitude;
		}
		
		Debug.DrawRay(gameObject.transform.position, (vecDirection.normalized) * 30, Color.blue);
		
		//Current distance between the object and the target
		float fCurrentDistance = Vector3.Distance(vecTarget,gameObject.transform.position);
		// Inside fStopDist the motion is zeroed and the callback fires; while following,
		// bMoveToTarget stays on, so it fires again every step.
		if(fCurrentDistance <= fStopDist)
		{
			if(!bFollowTarget)
				bMoveToTarget = false;
			vecMoveAmount = Vector2.zero;
			vecDirection = Vector2.zero;
			fPreviousMaxSpeed = 0;
			fPreviousAccelationDistance = 0;
			
			//Call the callback
			if(OnCallBack != null)
			{
				OnCallBack();
			}
		}
		
		if(fAccelation != 0)
		{
			//Calculate for the acceleration of the object
			vecMoveAccel = vecDirection.normalized *  fAccelation * Time.fixedDeltaTime;			
			// Braking distance v²/(2a) from the peak speed, in per-step units; e.g. accel 10 with
			// a 0.02 step gives 0.2, and peak 2 gives 2*2/(2*0.2) = 10.
			float fAccelationDistance = (fPreviousMaxSpeed * fPreviousMaxSpeed) / (2 * vecMoveAccel.magnitude);
			
			//Deceleration of the object when it's closer to target
			if(fCurrentDistance <= fAccelationDistance)
			{
				vecMoveAmount -= vecMoveAccel;
			}
			else{
				vecMoveAmount += vecMoveAccel;
			}
			
			//When the movement is faster than the max speed, adjusts to max speed
			if(vecMoveAmount.magnitude > fMaxSpeed)
				vecMoveAmount = vecDirection.normalized * fMaxSpeed;
			
			//Ajusts the previous max speed
			if(vecMoveAmount.magnitude > fPreviousMaxSpeed)
				fPreviousMaxSpeed = vecMoveAmount.magnitude;
			else if(vecMoveAmount.magnitude < 0.1f)
			{
				// Clearing the peak sets braking distance to zero, so the object accelerates
				// again.
				fPreviousMaxSpeed = 0;
			}
		}
		else
		{
			// With zero acceleration the object moves fMaxSpeed every fixed step, not per second.
			vecMoveAmount = vecDirection.normalized * fMaxSpeed;
		}
		
		//Move the object to the movement vector
		gameObject.transform.Translate(vecMoveAmount, Space.World);
	}
	
	/// <summary>
	/// The Vector2 parameter hides the field of the same name and drops any z.
	/// </summary>
	private void MoveToDirection(Vector2 vecDirection){
		if(fAccelation != 0)
		{
			//Calculate the acceleration
			vecMoveAccel = vecDirection.normalized *  fAccelation * Time.fixedDeltaTime;
			vecMoveAmount += vecMoveAccel;

			if(vecMoveAmount.magnitude > fMaxSpeed)
				vecMoveAmount = vecDirection.normalized * fMaxSpeed;
		}
		else
		{
			vecMoveAmount = vecDirection.normalized * fMaxSpeed;
		}
		
		//Move only in Y's axis
		if(!bXAxis)
		{
			vecMoveAmount.x = 0;
		}
		//Move only in X's axis
		if(!bYAxis)
		{
			vecMoveAmount.y = 0;
		}
		
		//Move the object in one direction
		gameObject.transform.Translate(vecMoveAmount, Space.World);
	}
		
	private void RotateObject(Vector3 vecMoveAmount)
	{
		//Calculate angle for the object to rotate to find out where it's pointing
		float fSign = Mathf.Sign(vecMoveAmount.x);
		// Vector3.Angle is 0..180 and cannot tell left from right, so the sign of x is applied;
		// zero means facing straight down.
		float fAngle = fSign * Vector3.Angle(vecMoveAmount, Vector3.down);
		Vector3 vecDirection = new Vector3(0f,0f,fAngle);
		
		// Lerp by fixedDeltaTime * fRotateionSpeed eases toward the goal; e.g. 0.02 * 1 closes 2%
		// of the remaining gap per step.
		Quaternion Rotation = Quaternion.Euler(vecDirection);
		
		// Set the rotation of the object towards the movement direction
		gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Rotation, Time.fixedDeltaTime * fRotateionSpeed);
	}
	
	private void LookAtTarget(Vector3 vecTargetPos)
	{	
		float fSign = Mathf.Sign(vecTargetPos.x - gameObject.transform.position.x);
		float fAngle = fSign * Vector3.Angle(vecTargetPos - gameObject.transform.position, Vector3.down);
		Vector3 vecDirection = new Vector3(0f,0f,fAngle);
		
		Quaternion Rotation = Quaternion.Euler(vecDirection);
		
		gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation,Rotation,Time.fixedDeltaTime * fRotateionSpeed);
	}
}

/*
 * First-person touch controller: a touch that begins on the left half of the screen, below three
 * quarters of its height, drives a virtual joystick that moves the CharacterController, and a
 * touch on the right half turns the body and pitches the main camera. Update routes each touch by
 * fingerId to MotionTouch or LookTouch, which record the finger owning each control in vjsFingerId
 * and lookFingerId (-1 when free). A right-side touch that begins on the action button picks up
 * the visible Throwable nearest screen centre; LateUpdate carries it and ending that look touch
 * throws it. Each level load refreshes terrain bounds and camera pitch limits.
 */
using UnityEngine;

public class DCWController : MonoBehaviour 
{
	public GameManager gameManager;

    public float moveSensativity = 100.0f;
	public float sensitivityX = 100.0f;
    public float sensitivityY = 100.0f;
    public float minTiltAngle = 30.0f;
    public float maxTiltAngle = -30.0f;
    private Vector3 rotateAround;    
	public float interactiveDistance = 10.0f;

	public float minLookAngle = -30.0f;
	public float maxLookAngle = 40.0f;
	public float touchMin = -10.0f;
	public float touchMax = 10.0f;

	/// <summary>
	/// Farthest the stick may travel from the touch start, in pixels: half the background width
	/// minus half the stick width, e.g. 256 and 64 wide textures give 128 - 32 = 96.
	/// </summary>
	private float maxDistance;
	/// <summary>
	/// Whether the joystick textures are drawn this frame; set by MotionTouch and cleared when its
	/// touch ends or no touches remain.
	/// </summary>
	private bool vjsShow;
	/// <summary>
	/// Start swaps these so screenWidth is the longer side; they split the screen into controls and
	/// convert pixels to 0..1 GUI positions.
	/// </summary>
	private int screenWidth;
	private int screenHeight;

	public Texture2D vjsBackground;
	public GUITexture vjsBackgroundGUITexture;
	private Vector3 vjsBackgroundPos;
	private Vector2 vjsBackgroundCenter;

	public Texture2D vjs;
	private GUITexture vjsGUITexture;
	private Vector3 vjsPos;
	private Vector2 vjsCenter;

    public Texture2D actionButton;
    private GUITexture actionButtonGUITexture;
	private Vector2 actionButtonCenter;
	public bool actionButtonEnabled = true;
	/// <summary>
	/// Set when a look touch begins on the action button; the end of the look touch clears it and
	/// throws.
	/// </summary>
	bool actionButtonLatched;
	/// <summary>
	/// Object being carried, kept kinematic and placed by LateUpdate; null when nothing is held.
	/// </summary>
	private GameObject pickedUpObject;

	public Texture2D pauseButton;
	private GUITexture pauseButtonGUITexture;
	private Vector2 pauseButtonCenter;

	private CharacterController controller;
	private Vector3 motion;

	/// <summary>
	/// Pixel point where the joystick touch began; the stick's rest position and the origin of
	/// stickDelta.
	/// </summary>
	private Vector2 startTouchPosition;

	public float speed = 10.0f;

	private int touchIndex;
	private int touchCount;
	private Vector3 backgroundPosition;
	private Vector3 stickPosition;
	/// <summary>
	/// Stick offset divided by maxDistance; because the offset is constrained first, each component
	/// lies in -1..1.
	/// </summary>
	private Vector3 stickDelta;
	
	/// <summary>
	/// fingerId that owns the joystick or the look control, -1 when none does.
	/// </summary>
	private int vjsFingerId;
	private int lookFingerId;
	
	private float xDPI;
	private float yDPI;
	
	private float dpiFactor;
	
	private Bounds terrainBounds;
	private GameObject terrainGameObject;

	Vector2 camRotation;
	private Vector2 rotationSpeed;
	
	/// <summary>
	/// Largest pitch step in degrees applied per look Moved event.
	/// </summary>
	public float upDnLimit;

	public Quaternion axisRotation;
	public Quaternion minQuaternion;
	public Quaternion maxQuaternion;
	/// <summary>
	/// Pitch limits in degrees around the camera's reset pitch; ResetCamera turns them into
	/// minQuaternion, maxQuaternion and range. The other public quaternion and angle fields here
	/// are overwritten by ResetCamera and LookTouch.
	/// </summary>
	public float min; 
	public float max;	
	public float range;
	public Quaternion localRotation;
	public float angleFromMin;
	public float angleFromMax;

   void Start() 
   {
      	// Keeps the controller across scene loads so OnLevelWasLoaded can rebuild terrain bounds
      	// and camera limits for each level.
      	DontDestroyOnLoad(this);
		controller = GetComponent<CharacterController>();

		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		Debug.Log("Camera " + Camera.main.pixelWidth + ", " + Camera.main.pixelHeight);
		Debug.Log("Screen Width = " + screenWidth);
		Debug.Log("Screen Height = " + screenHeight);
		
		// Textures start hidden and sized to their own pixels; each centre is half the size so a
		// pixel point can be placed under the texture's middle.
		vjsGUITexture = InitGUITexture(vjs, "vjsGUITexture");

		vjsCenter.x = vjsGUITexture.pixelInset.width / 2;			 
		vjsCenter.y = vjsGUITexture.pixelInset.height / 2;

 		vjsGUITexture.enabled = false;

 		vjsBackgroundGUITexture = InitGUITexture(vjsBackground, "vjsBackground");	
		Debug.Log("SADF" + vjsBackgroundGUITexture);
 		vjsBackgroundCenter.x = vjsBackgroundGUITexture.pixelInset.width / 2;			 
		vjsBackgroundCenter.y = vjsBackgroundGUITexture.pixelInset.height / 2;

 		vjsBackgroundGUITexture.enabled = false;
		
		actionButtonGUITexture = InitGUITexture(actionButton, "actionButton");
		actionButtonCenter.x = actionButtonGUITexture.pixelInset.width / 2;			 
		actionButtonCenter.y = actionButtonGUITexture.pixelInset.height / 2;
 		// GUITexture transforms use 0..1 screen space, so the button sits 70% across and 10% up.
 		actionButtonGUITexture.transform.position = new Vector3(0.7f, 0.1f, 0);
 		actionButtonGUITexture.enabled = actionButtonEnabled;

 		maxDistance = vjsBackground.width / 2f - vjs.width / 2f;

		// -1 marks both controls as free.
		vjsFingerId = -1;
		lookFingerId = -1;
		actionButtonLatched = false;
		pickedUpObject = null;
		
		yDPI = DisplayMetricsAndroid.XDPI;
		xDPI = DisplayMetricsAndroid.YDPI;
		// After this swap screenWidth is the longer dimension.
		if (screenHeight > screenWidth)
		{
			screenWidth = Screen.height;
			screenHeight = Screen.width;
			Debug.Log("Swapping screen size");
		}
		// Falls back to 178 dpi when the display reports zero for both axes.
		if ((xDPI == 0) && (yDPI == 0))
		{
			xDPI = 178;
			yDPI = 178;
		}
		Debug.Log("xDPI = " + xDPI);
		Debug.Log("yDPI = " + yDPI);
		Debug.Log("Screen is " + screenWidth + ", " + screenHeight);

		dpiFactor = Screen.width;
		Debug.Log("Viewport space -> " + Camera.main.ViewportToScreenPoint(new Vector3(1, 1, 0)));
   }

  	/// <summary>
  	/// Creates a named GameObject kept across loads; with zero scale, the pixelInset of the
  	/// texture's own size draws it at native pixel size with its bottom-left corner at the
  	/// transform position.
  	/// </summary>
  	GUITexture InitGUITexture(Texture2D texture, string name)
	{
    	GameObject go = new GameObject();
		go.name = name;
		GUITexture guiTexture = go.AddComponent<GUITexture>();
		DontDestroyOnLoad(guiTexture);
	    guiTexture.texture = texture;
		guiTexture.transform.position = Vector3.zero;
		guiTexture.transform.localScale = Vector3.zero;
		Rect inset          = new Rect();
		inset.x             = 0;
		inset.y             = 0;
		inset.width         = texture.width;
		inset.height        = texture.height;
		guiTexture.pixelInset = inset;
		return guiTexture;
	}

	void Update() 
	{
		// While paused or not in Running mode the joystick is hidden and touches are not read, so
		// the player neither moves nor looks.
		if (Time.timeScale == 0)
		{
			vjsBackgroundGUITexture.enabled = false;
			vjsGUITexture.enabled = false;
			return;
		}
		
		if (gameManager.currentMode != GameManager.GameMode.Running)
		{
			vjsBackgroundGUITexture.enabled = false;
			vjsGUITexture.enabled = false;
			return;
		}
		// A Began touch claims a control by which side it lands on; later phases reach only the
		// control whose fingerId matches, and other touches are ignored.
		touchCount = Input.touchCount;
		if (touchCount > 0) 
		{
			for (touchIndex = 0; touchIndex < touchCount; touchIndex++) 
			{
				Touch touch = Input.touches[touchIndex];
				if (touch.phase == TouchPhase.Began)
				{
					// A finger id that begins again was lifted, even if its Ended phase came
					// while paused, so no control may still own it.
					if (touch.fingerId == vjsFingerId)
					{
						vjsFingerId = -1;
						vjsShow = false;
					}
					if (touch.fingerId == lookFingerId)
					{
						lookFingerId = -1;
					}
					// E.g. on a 1920x1080 screen a left-side touch at y 900 is above 810 and is
					// ignored. A new Began on a side takes that control from any finger that held
					// it before.
					if (touch.position.x <= screenWidth / 2)
					{
						if (touch.position.y <= screenHeight * 0.75)
						{
							MotionTouch(touch);
						}
					}
					else
					{
						LookTouch(touch);
					}
			    }
			    else 
			    {
					if (touch.fingerId == vjsFingerId)
					{
			        	MotionTouch(touch);
				    }
					else if (touch.fingerId == lookFingerId)
					{
			        	LookTouch(touch);
				    }
			    }
			}
		}
		else 
		{
			// With no touches the joystick is hidden, but the stored fingerIds are kept.
			vjsShow = false;
		}
		if (vjsShow)
		{
			vjsBackgroundGUITexture.enabled = true;
			vjsGUITexture.enabled = true;
		}		
		else
		{
			vjsBackgroundGUITexture.enabled = false;
			vjsGUITexture.enabled = false;
		}
		
		CheckForFallingOutOfLevel();
	}
	
	/// <summary>
	/// Drops the controller's transform one unit by setting its position directly, not through
	/// CharacterController.Move.
	/// </summary>
	void ForcePlayerToFall()
	{
		Debug.Log("ForcePlayerToFall");
		controller.transform.position += new Vector3(0, -1, 0);
	}
	
	void CheckForFallingOutOfLevel()
	{
		// When the camera is below the terrain's lowest bound, a ray cast down from the terrain's
		// top height at the camera's x/z places the controller one unit above and one unit along
		// world forward from the hit; with no hit the player stays put.
		if (terrainBounds != null)
		{
			if (Camera.main.transform.position.y < terrainBounds.min.y)
			{
				Debug.Log("Fell out of level");
				RaycastHit hit;
				Vector3 pos = Camera.main.transform.position;
				pos.y = terrainBounds.max.y;
				if (Physics.Raycast(pos, -Vector3.up, out hit))
				{
					controller.transform.position = hit.point + Vector3.up + Vector3.forward;
				}
			}		
		}
	}

	/// <summary>
	/// Returns Vector3.zero for every transform.
	/// </summary>
	Vector3 getTerrainHeight(Transform xform)
	{
		return Vector3.zero;
	}
	
	void LookTouch(Touch touch)
	{
		switch (touch.phase) {
		case TouchPhase.Began:
			// Claims the look control; if the touch lands on the enabled action button, a pickup
			// is tried at once and the latch waits for the look touch to end.
			lookFingerId = touch.fingerId;
			if (actionButtonEnabled)
			{
				if (actionButtonGUITexture.HitTest(touch.position))
				{
					actionButtonLatched = true;
					Debug.Log("Action latched");
					PickUpObject();
				}
			}
			break;

		 case TouchPhase.Moved:
			// Turn comes from the finger's pixel delta times lookSensativity, scaled by deltaTime
			// * 120; e.g. delta 5, sensitivity 0.2 and deltaTime 1/60 give 1 * 2 = 2 degrees.
			camRotation.x = touch.deltaPosition.x * gameManager.lookSensativity;
			camRotation.y = touch.deltaPosition.y * gameManager.lookSensativity;
			camRotation *= Time.deltaTime * 120;

			transform.Rotate(0,  camRotation.x, 0, Space.World);   // Rotate left and right

			// Negated so dragging up tilts the camera up, and clamped per event to plus or minus
			// upDnLimit; with upDnLimit 0 the camera never pitches.
			float rotH = -camRotation.y;
			rotH = Mathf.Clamp(rotH,-upDnLimit,upDnLimit);

			Camera.main.transform.Rotate(rotH, 0, 0);  // Rotate up and down
 

			// The pitch is within limits only when it is no more than range degrees from both
			// limits; e.g. min -30 and max 40 give range 70, and a pitch of 50 is 80 from min and
			// 10 from max, so it snaps to max's angle, 40.
			localRotation = Camera.main.transform.localRotation;

			// eulerAngles x runs 0..360, so -10 reads as 350; comparing quaternions built from it
			// avoids that wrap.
			axisRotation = Quaternion.AngleAxis(localRotation.eulerAngles[0], Vector3.right); 

			// Get rotations axis and angle from min and max angles                                            
		    angleFromMin = Quaternion.Angle(axisRotation, minQuaternion);
		    angleFromMax = Quaternion.Angle(axisRotation, maxQuaternion);

			if ((angleFromMin <= range) && (angleFromMax <= range)) 
            {
               // within min and max boundaries; Do nothing
            } else
			{
                // outside min or max boundaries. 
                Vector3 newLocalRotation = localRotation.eulerAngles;
                if (angleFromMin > angleFromMax) 
                {                           
                    // Closer to the max boundary
                    newLocalRotation[0] = maxQuaternion.eulerAngles[0];
                } else 
                {
                    // Closer to the min boundary
                    newLocalRotation[0] = minQuaternion.eulerAngles[0];
                }
                // Force boundary
                Camera.main.transform.localEulerAngles = newLocalRotation;
             }
			break;		
		case TouchPhase.Canceled:
		case TouchPhase.Ended:
			// Ending the look touch frees the control and, if the latch is set, releases it and
			// throws any held object.
			lookFingerId = -1;
			if (actionButtonLatched)
			{
				actionButtonLatched = false;
				ThrowObject();
			}
			break;
		}
	}
	
	/// <summary>
	/// Making the object kinematic stops physics from moving it while LateUpdate places it;
	/// pickedUpObject stays null when nothing qualifies.
	/// </summary>
	void PickUpObject()
	{
		pickedUpObject = FindNearestObjectToCenterOfScreenWithTag("Throwable");
		if (pickedUpObject != null)
		{
			Debug.Log("Picked up object = " + pickedUpObject.name);
			pickedUpObject.rigidbody.isKinematic = true;
		}
		else
		{
			Debug.Log("No object picked up");
		}
	}

	/// <summary>
	/// Runs after Update, so the held object follows this frame's camera turn: two units ahead of
	/// the camera and one unit along its up axis.
	/// </summary>
	void LateUpdate()
	{
		if (pickedUpObject != null)
		{
			pickedUpObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 2 +
				Camera.main.transform.up;
		}
	}

	/// <summary>
	/// Returns the object to physics, pushes it along camera forward with force 1000
	/// (ForceMode.Force, so mass matters), then drops the reference so LateUpdate stops carrying
	/// it.
	/// </summary>
	void ThrowObject()
	{
		if (pickedUpObject != null)
		{		
			Debug.Log ("Throw object: " + pickedUpObject);
			pickedUpObject.rigidbody.isKinematic = false;
			pickedUpObject.rigidbody.AddForce(Camera.main.transform.forward * 1000);
			pickedUpObject = null;
		}
	}

  	void MotionTouch (Touch touch) {
		switch (touch.phase) 
		{
		case TouchPhase.Began:
			// The joystick background is centred where the finger lands, and that point becomes
			// the stick's rest position.
			startTouchPosition = touch.position;
			SetVJSBackgroundPosition(touch.position);
			SetVJSStickPosition(touch.position);
			vjsFingerId = touch.fingerId;
			vjsShow = true;
			break;
	
		case TouchPhase.Moved:
			SetVJSStickPosition(touch.position);
			vjsShow = true;
			break;
			
		// Ending hides the stick and frees the control; the move below still runs once with the
		// last stickDelta.
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			vjsShow = false;
			vjsFingerId = -1;
			break;
		}
		
		// Stick x maps to local right and stick y to local forward, turned by the body's yaw; e.g.
		// delta (0, 0.5) at speed 10 moves 5 units per second forward. Stationary touches skip the
		// switch but still reach this move, so a held stick keeps the player walking.
		motion.Set(stickDelta.x, 0, stickDelta.y);
		motion = transform.TransformDirection(motion);
		motion *= speed;
		controller.Move(motion * Time.deltaTime);
	}
	
    /// <summary>
    /// Subtracts half the texture size and divides by the screen size; e.g. x 300, half width 128
    /// on a 1920 wide screen gives (300 - 128) / 1920 ≈ 0.0896.
    /// </summary>
    void SetVJSBackgroundPosition(Vector2 pos) 
    {
       backgroundPosition.x = (pos.x - vjsBackgroundCenter.x) / screenWidth; 
       backgroundPosition.y = (pos.y - vjsBackgroundCenter.y) / screenHeight;
       vjsBackgroundGUITexture.transform.position = backgroundPosition;
    }
 

   /// <summary>
   /// Clamps to the circle of radius maxDistance around the start, places the stick, then stores
   /// the offset as a fraction of maxDistance.
   /// </summary>
   void SetVJSStickPosition(Vector2 pos) 
   {
		pos = GetConstrainedPosition(startTouchPosition, pos);
       stickPosition.x = (pos.x - vjsCenter.x) / screenWidth; 
       stickPosition.y = (pos.y - vjsCenter.y) / screenHeight;
       vjsGUITexture.transform.position = stickPosition;
       stickDelta.x = (pos.x - startTouchPosition.x) / maxDistance;
       stickDelta.y = (pos.y - startTouchPosition.y) / maxDistance;
   }
   
   /// <summary>
   /// Points farther than maxDistance are pulled back along the same direction onto the circle;
   /// e.g. maxDistance 96 and offset (200, 0) return center + (96, 0).
   /// </summary>
   Vector2 GetConstrainedPosition(Vector2 center, Vector2 position)
   {
		if (Vector2.Distance(center, position) > maxDistance)
		{
			Vector2 normalizedPosition = position - center;
			normalizedPosition.Normalize();
			return normalizedPosition * maxDistance + center;
		}
		return position;
	}
	
	
	/// <summary>
	/// Returns the visible tagged object nearest targetTransform by squared world distance; objects
	/// without a renderer or not visible are skipped, and null is returned when none remain.
	/// </summary>
	GameObject GetNearestTaggedObject (Transform targetTransform, string tag) 
   	{
       float nearestDistance = Mathf.Infinity;
       var taggedObjects = GameObject.FindGameObjectsWithTag(tag);
       Transform nearestTrans = null;
       foreach (GameObject obj in taggedObjects) 
       {
           if (obj.renderer == null || !obj.renderer.isVisible)
               continue;
           Vector3 objPos = obj.transform.position;
           float sqrDist = (objPos - targetTransform.position).sqrMagnitude;
           if (sqrDist < nearestDistance) 
           {
               nearestTrans = obj.transform;
               nearestDistance = sqrDist;
           }
	      }
       return nearestTrans != null ? nearestTrans.gameObject : null;
   }

   /// <summary>
   /// Picks the visible tagged object in front of the camera whose screen point is nearest the
   /// screen centre and within interactiveDistance; objects with negative camera-space z are
   /// skipped.
   /// </summary>
   GameObject FindNearestObjectToCenterOfScreenWithTag(string tag) 
   {
		Vector3 screenCenter = new Vector3(screenWidth / 2f, screenHeight / 2f, 0);
		float nearestDistance = Mathf.Infinity;
       	Transform nearestTrans = null;
    	var taggedObjects = GameObject.FindGameObjectsWithTag(tag);
       	foreach (GameObject obj in taggedObjects) 
       	{
           if (obj.renderer == null || !obj.renderer.isVisible)
               continue;
			   
           Vector3 objPos = Camera.main.transform.InverseTransformPoint(obj.transform.position);
           if (objPos.z < 0)
           {           	
           		continue;
           }
           Vector3 screenPos = Camera.main.WorldToScreenPoint(obj.transform.position);
           float sqrDist = (screenPos - screenCenter).sqrMagnitude;
           
           Debug.Log(obj.name + " " + screenPos);
           Debug.Log(sqrDist + ", " + nearestDistance);
           // WorldToScreenPoint's z is depth in world units while screenCenter's z is 0, so depth
           // adds to the distance: with interactiveDistance 10, an object 10 or more units away
           // never qualifies, even at the exact centre.
           if (sqrDist < nearestDistance && sqrDist < interactiveDistance * interactiveDistance)
           {
               nearestTrans = obj.transform;
               nearestDistance = sqrDist;
           }
	      }
       	if (nearestTrans != null)
       	{
       		Debug.Log("Returning nearestTrans " + nearestTrans.gameObject.name);
       		return nearestTrans.gameObject;
       	}
       	return null;
   	}

	/// <summary>
	/// Keeps the flag read by LookTouch and the button's visibility in step.
	/// </summary>
	void EnableActionButton(bool state)
	{
		actionButtonEnabled = state;
		actionButtonGUITexture.enabled = state;
	}
	
	/// <summary>
	/// The controller persists across loads, so the falling check's bounds and the pitch limits are
	/// rebuilt here for each new level.
	/// </summary>
	void OnLevelWasLoaded(int level) 
	{
		terrainBounds = DCWUtils.GetRendererBoundsOfObjectByTag("Terrain");
		Debug.Log("DCWController Bounds = " + terrainBounds);
		Debug.Log("min = " + terrainBounds.min);
		Debug.Log("max = " + terrainBounds.max);
		terrainGameObject = GameObject.FindGameObjectWithTag("Terrain");
		ResetCamera();
	}
	
	/// <summary>
	/// Levels the camera and builds the pitch limits around the resulting pitch; range is the full
	/// span from min to max.
	/// </summary>
	void ResetCamera()
	{
        Camera.main.transform.rotation = Quaternion.identity;                         // reset camera rotation
                                         
        Transform targetTransform = Camera.main.transform;                            // set target to where the camera is going to be after reset                       
        axisRotation = Quaternion.AngleAxis(targetTransform.localRotation.eulerAngles[0], Vector3.right);             // get rotation axis and angle                          

        minQuaternion = axisRotation * Quaternion.AngleAxis (min, Vector3.right);     // Creat new rotations to constrain the angle between
        maxQuaternion = axisRotation * Quaternion.AngleAxis (max, Vector3.right);     // the rotation axis and the camera rotation axis.

        range = (max - min);
	}
}

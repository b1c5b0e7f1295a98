using UnityEngine;

public class TDCameraTouch : TDCamera {
	float touchDelta	= 0.0f;		// new distance between touches	
	float speedZoom 	= 0.5f;	// speed scaling	
	
	float deltaPosX 	= 0;		// variable for a change of position by X
	float deltaPosY 	= 0;		// variable for a change of position by Y
	
	Vector2 prevDist 	= new Vector2(0, 0);		// last distance between touches
	Vector2 curDist 	= new Vector2(0, 0);		// new distance between touches
	
	Vector3 INIT_CAM_POS;
		
	void Awake(){
		_type = CameraType.Mobile;
	}
		
	void Start(){
		float INIT_CAM_POS_Z	= 23.5f;
		switch(Camera2D.Instance.Ratio){
			case Camera2D.ScreenRatio.r5_4:
				LIMIT_ZOOM_UP		= 28f;
				INIT_CAM_POS_Z		= 24f;
				break;			
			case Camera2D.ScreenRatio.r4_3:
				LIMIT_ZOOM_UP		= 27f;
				INIT_CAM_POS_Z		= 23.5f;
				break;
			case Camera2D.ScreenRatio.r3_2:
				LIMIT_ZOOM_UP		= 23f;
				INIT_CAM_POS_Z		= 23f;
				break;
			case Camera2D.ScreenRatio.r16_10:
				LIMIT_ZOOM_UP		= 25f;
				INIT_CAM_POS_Z		= 22f;
				break;
			case Camera2D.ScreenRatio.r16_9:
				LIMIT_ZOOM_UP		= 22.5f;
				INIT_CAM_POS_Z		= 22f;
				break;
			default:
				LIMIT_ZOOM_UP		= 27f;
				INIT_CAM_POS_Z		= 23.5f;
				break;		
		}
		// Each ratio's Z value becomes x, and y starts at LIMIT_ZOOM_UP, so the camera opens fully
		// zoomed out, where one-finger panning is ignored.
		INIT_CAM_POS = new Vector3(INIT_CAM_POS_Z, LIMIT_ZOOM_UP, 10);		
		transform.position = INIT_CAM_POS;
		// Pitched 70 degrees down and facing -X, so vertical drags change x and horizontal drags
		// change z.
		transform.eulerAngles = new Vector3(70, 270, 0);
	}
		
	void LateUpdate () {
		if(!Enabled){
			return;	
		}
		Debug.DrawLine(INIT_CAM_POS, transform.localPosition);
				
		// If there are two touches on the device
		if (Input.touchCount == 2) {
			// Store both touches.
			if(Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved){
				
				// Find the position in the previous frame of each touch.
				curDist = Input.GetTouch (0).position - Input.GetTouch (1).position;
				prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
		 
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				touchDelta = curDist.magnitude - prevDist.magnitude;
								
				// Fingers closing: raise by speedZoom, 0.5 per frame, clamped to the zoom range.
				if(touchDelta < 0){
					float resY		= Mathf.Clamp(camera.transform.position.y + 1*speedZoom, LIMIT_ZOOM_DOWN, LIMIT_ZOOM_UP);
					
					Vector3 vectorA = transform.position;
					Vector3 vectorB = INIT_CAM_POS;
					
					// Slides toward INIT_CAM_POS with x and z following y: from (15,10,12) toward
					// (23.5,27,10), resY 10.5 gives x 15.25, z about 11.94.
					Vector3 resVect = new Vector3( (resY - vectorA.y) * (vectorB.x - vectorA.x) / (vectorB.y - vectorA.y) + vectorA.x
						, resY
						, (resY - vectorA.y) * (vectorB.z - vectorA.z) / (vectorB.y - vectorA.y) + vectorA.z
						);
					// if not NaN to change
					if(!float.IsNaN(resVect.x) && !float.IsNaN(resVect.y) && !float.IsNaN(resVect.z)){
						// At y equal to INIT_CAM_POS.y both factors are zero and give NaN, so the
						// position is kept.
						camera.transform.localPosition = resVect;
					}
					
					// Lower cameras pan wider: resY 22.5 gives result 5, so LIMIT_UP 20,
					// LIMIT_DOWN 15, LIMIT_LEFT 5, LIMIT_RIGHT 15.
					float result	= ((10 - resY/3))*2;
					LIMIT_UP 		= 25 - result;
					LIMIT_DOWN 		= 10 + result;
					LIMIT_LEFT 		= 10 - result;
					LIMIT_RIGHT 	= 10 + result;
				}
				
				if(touchDelta > 0){	
					// Fingers spreading: lower by 0.5 with x and z unchanged; the limits are
					// rebuilt from the new height first.
					float resY 		= Mathf.Clamp(camera.transform.localPosition.y - 1*speedZoom, LIMIT_ZOOM_DOWN, LIMIT_ZOOM_UP);	
							
					float result	= ((10 - resY/3))*2;
					LIMIT_UP 		= 25 - result;
					LIMIT_DOWN 		= 10 + result;
					LIMIT_LEFT 		= 10 - result;
					LIMIT_RIGHT 	= 10 + result;
												
					camera.transform.localPosition = new Vector3(camera.transform.localPosition.x
						, resY
						, camera.transform.localPosition.z
						);
				}			
			}			
		}
		else if(Input.touchCount == 1){
			// No panning while fully zoomed out.
			if(Mathf.Approximately(transform.localPosition.y, LIMIT_ZOOM_UP)){
				return;
			}
			
			// lastMovedPos stays zero until one Moved frame finishes, so the deltas refresh only from
			// the second Moved frame of a drag.
			if(Input.GetTouch(0).phase != TouchPhase.Moved){
				lastMovedPos 	= Vector3.zero;
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				dragStartPos 		= Input.GetTouch(0).position;					
				// A new drag forgets the last one's deltas, so its first Moved frame moves nothing.
				deltaPosX 	= 0;
				deltaPosY 	= 0;
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved) {	
				if(Input.GetTouch(0).deltaPosition != Vector2.zero){
				
					if(lastMovedPos != Vector3.zero){
					    deltaPosX 	= Input.GetTouch(0).deltaPosition.x;
			            deltaPosY 	= Input.GetTouch(0).deltaPosition.y;
					}

					// Lerp clamps dragDelay 2 to 1, so each step is delta times 0.05: a 20-pixel
					// horizontal drag moves z by -1.
					if(dragStartPos.x<Input.mousePosition.x)
	                {
	                    transform.position = Vector3.Lerp (transform.localPosition, 
	     				transform.localPosition + new Vector3 (0, 0, -1 * deltaPosX * dragSpeed), dragDelay);
	                }
	                else if(dragStartPos.x>Input.mousePosition.x)
	                {
	                    transform.position = Vector3.Lerp (transform.localPosition, 
	     				transform.localPosition + new Vector3 (0, 0, -1 * deltaPosX * dragSpeed), dragDelay);
	                }
	                if(dragStartPos.y<Input.mousePosition.y)
	                {
	                    transform.position = Vector3.Lerp (transform.localPosition, 
						transform.localPosition + new Vector3 (1 * deltaPosY * dragSpeed, 0, 0), dragDelay);
	                }
	                else if(dragStartPos.y>Input.mousePosition.y)
	                {
	                    transform.position = Vector3.Lerp (transform.localPosition, 
						transform.localPosition + new Vector3 (1 * deltaPosY * dragSpeed, 0, 0), dragDelay);
	                }
	                
	                lastMovedPos = Input.GetTouch(0).position;
			        // LIMIT_UP is the least x and LIMIT_DOWN the greatest; the z bounds are read
			        // from the world position but written to the local one.
			        if(transform.localPosition.x <= LIMIT_UP){
	                    transform.localPosition = new Vector3(LIMIT_UP, transform.localPosition.y, transform.localPosition.z);
			        }
			        if(transform.localPosition.x >= LIMIT_DOWN){
	                    transform.localPosition = new Vector3(LIMIT_DOWN, transform.localPosition.y, transform.localPosition.z);
			        }
			        if(((transform.position).z) >= LIMIT_RIGHT){
	                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, LIMIT_RIGHT);
			        }
			        if(((transform.position).z) <= LIMIT_LEFT){
	                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, LIMIT_LEFT);
	                }
				}
			}
			
			lastTouchDelta = Input.GetTouch(0).deltaPosition;
		}
	}
	float dragSpeed = 0.05f;
    float dragDelay = 2;
    Vector3 dragStartPos = Vector3.zero;
    Vector3 lastMovedPos = Vector3.zero;
    private float LIMIT_UP = 24;				//ограничения по перемещению по X
    private float LIMIT_DOWN = 15;
    private float LIMIT_LEFT = 10;				//ограничения по перемещению по Z
    private float LIMIT_RIGHT = 10;
    private float LIMIT_ZOOM_UP = 22.5f;		//ограничения приближения камеры по Y
    private float LIMIT_ZOOM_DOWN = 5f;			//ограничения отдаления камеры по Y
		
	Vector2 lastTouchDelta = Vector2.zero;
}

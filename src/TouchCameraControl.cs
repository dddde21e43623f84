/*
 * Pans and zooms the main camera from touch input every frame, except while UICamera reports the
 * pointer over UI. A one-finger drag translates this object by the finger's screen movement times
 * Speed. A two-finger pinch changes CamSize, which is clamped and written to the main camera's
 * orthographicSize. A single instance is kept in a static field set in Awake. Start must run
 * before Update or CamReset, because it fetches the transform and Camera.main that both use.
 */
using UnityEngine;

public class TouchCameraControl : MonoBehaviour {


    /// <summary>
    /// Set by the first instance to run Awake; any later copy destroys its whole GameObject.
    /// </summary>
    private static TouchCameraControl	_instance				= null;

	public	Transform		charTarget;
	
	private 	Camera			cameratarget;
	
	private Transform 			tr;
    private Vector3 prePos, nowPos, movePos;
            
    public  float    moveSensitivityX    = 1.0f;
    public  float    moveSensitivityY    = 1.0f;

    public  bool    updateZoomSensitivity   = true;

    public  float    orthoZoomSpeed      = 0.05f;
    public  float    minZoom             = 1.0f;
    public  float    maxZoom             = 20.0f;

    public  float    perspectiveZoomSpeed    = 0.1f;
	
	
	public	float		CamSize				= 6.0f;


    float   Speed   =   0.01f;

    public static TouchCameraControl Instance
    {

        get
        {
            // Logs an error but still returns null when no instance has woken yet.
            if (_instance == null)
            {
                Debug.LogError("TouchCameraControl == null");
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }


    void Start() 
	{
		tr					= GetComponent<Transform> ();
        cameratarget        = Camera.main;
		
	}
	
	void Update() 
	{
        
        
        if ( UICamera.isOverUI == false)
        {
            Vector3 moveVector = tr.position - charTarget.position;
            moveVector = Vector3.Normalize(moveVector);


            if (updateZoomSensitivity)
            {
                // Sensitivity follows the zoom level and is rewritten every frame, so inspector
                // values are replaced; orthographicSize 6 gives 0.3 and 20 gives 1.0.
                moveSensitivityX = cameratarget.orthographicSize / 20.0f;
                moveSensitivityY = cameratarget.orthographicSize / 20.0f;

            }

            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    // position minus deltaPosition is where the finger was on the previous frame.
                    prePos = touch.position - touch.deltaPosition;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    nowPos = touch.position - touch.deltaPosition;
                    // Example: a finger moved 100 px to the right makes prePos.x minus nowPos.x
                    // equal -100, and times 0.01 that is a translation of -1 on x, opposite to the
                    // drag.
                    movePos = (prePos - nowPos) * Speed;
                    transform.Translate(movePos);
                    // Storing the new point means the next Moved frame measures only fresh
                    // movement, not the total since Began.
                    prePos = touch.position - touch.deltaPosition;
                }
            }
            if (Input.touchCount == 2)
            {

                Touch t1 = Input.GetTouch(0);
                Touch t2 = Input.GetTouch(1);

                // Finger gap on the previous frame; closer is how many pixels nearer the fingers came.
                float distOld = (t1.position - t1.deltaPosition - (t2.position - t2.deltaPosition)).magnitude;
                float dis = (t1.position - t2.position).magnitude;
                float closer = distOld - dis;

                // The finger that stays down when the other lifts pans on from where it is.
                prePos = (t1.phase == TouchPhase.Ended || t1.phase == TouchPhase.Canceled) ? t2.position : t1.position;

                // size += closer × orthoZoomSpeed × 0.1. Example: fingers 20 px closer gives +0.1,
                // which zooms out; spreading the fingers zooms in.
                CamSize += closer * orthoZoomSpeed * 0.1f;

                // A negative size is raised to 0.1, and the size is kept within minZoom and maxZoom,
                // before it is applied.
                if (CamSize < 0)
                {
                    CamSize = 0.1f;
                }
                // Example: 25 becomes maxZoom 20, and 0.5 becomes minZoom 1.
                CamSize = Mathf.Clamp(CamSize, minZoom, maxZoom);

                cameratarget.orthographicSize = CamSize;




            }

        }

    }
	
	public	void	CamReset ()
	{
		// Puts the zoom back to 6 and moves this object, not necessarily the camera, to a fixed
		// point.
		CamSize								= 6.0f;
		
		cameratarget.orthographicSize		= CamSize;
		this.gameObject.transform.position	= new Vector3(0.0f, 0.0f, -28.2f);
	}
}

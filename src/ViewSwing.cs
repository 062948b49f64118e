/*
 * Tilts this object's rotation with a mouse drag while the home view is the only UI, no guide is
 * showing and loading has finished. Each frame, CacluSwing turns the drag into a clamped offset.
 * Threshold then decides whether yaw or pitch may keep moving toward a target derived from
 * LastEulur. After release, Release eases the rotation back to the one captured at Start.
 */
using UnityEngine;

public class ViewSwing : MonoBehaviour {
    public static ViewSwing Instance { get; private set; }

    private void Awake() {
        // Each Awake overwrites the shared Instance, so the last one awakened wins.
        Instance = this;
    }

    /// <summary>
    /// 视角控制， 能够根据触屏操作偏移视角
    /// </summary>
    public bool canConctrol = false;//能不能控制视角

	/// <summary>
	/// Sets the drag distance that must be passed before any tilt, as a share of screen height.
	/// With 1, a drag shorter than the full screen height yields no offset.
	/// </summary>
	public Vector3 target = new Vector3(8, 15, 8);
    public float offfset = 1f;
    public float LRrate = 0.001f;
    public float TDrate = 0.001f;
	[Range(0,1)]
	public float ReturnRate = 0.002f;

	public float MAXTD = 15;
	public float MAXLR = 15;
	Quaternion LastQuat;

	Vector3 LastPos = new Vector3(11.14f,0,11.14f);
	Vector3 LastEulur = new Vector3 (45, 45, 0);

	[Range(0.1f, 1f)]
	private float speedY = 1f;
	[Range(0.1f, 1f)]
	private float speedXZ = 1f;

	private float LastLRSpeed;
	private float LastTDSpeed; 

	Vector2 beginDown;
	Vector2 turnPos = Vector2.zero;

	Vector3 xzAxis = new Vector3(1, 0, -1);
	Vector3 yAxis = Vector3.up;
    Vector2 deltaPos;
    bool isRelase;
    public bool loadingFinished = false;

    void Start()
    {
		// Stores the resting rotation that Release eases back toward.
		LastQuat = this.transform.rotation;
	}

	public void ResetCondition () {
		this.transform.position = LastPos;
		// Moves the main camera to a fixed position while this object returns to LastPos and
		// LastEulur.
		Camera.main.transform.position = new Vector3 (0, 15, 0);
		this.transform.eulerAngles = LastEulur;
	}

    float tempLength;
    private bool needCacluY;
    private bool neddCacluXZ;
    void Update() {
        if (canConctrol && !GuideModel.Instance.showGuide && UIMgr.Instance.IsOnlyHomeView && loadingFinished)
        {
            Vector2 offset = CacluSwing();
            // Tilting needs a press that has not been released and exactly one touch. Anything
            // else eases the view back to rest.
            if (!isRelase && Input.touchCount == 1)
            {
                float y = offset.y;
                float x = offset.x;

                if (Threshold(x, 1))
                {
                    // With a 1920-wide screen, x = 1200 and MAXLR = 15, the target yaw is 45 +
                    // 1200*15/1920 = 54.375. Each frame moves only LRrate*0.01 of the way there.
                    Vector3 eulerLR = new Vector3(LastEulur.x, LastEulur.y + x * MAXLR / Screen.width, LastEulur.z);
                    transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, eulerLR, LRrate * 0.01f);
                }
                if (Threshold(y, 2))
                {

                    Vector3 eulerTD = new Vector3(LastEulur.x + y * MAXTD / Screen.width, LastEulur.y, LastEulur.z);
                    transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, eulerTD, TDrate * 0.01f);
                }
                
                // Zeroes roll after the two lerps so no sideways tilt builds up.
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
            }
            else
            {
                Release();
            }
        }
    }

    bool CheckExitsMask()
    {
        return false;
    }

    Vector2 CacluSwing() {
        if (Input.GetMouseButtonDown(0))
        {
            // Drag offsets are measured from this press point until the next press.
            beginDown = Input.mousePosition;
            isRelase = false;
        }
        if (Input.GetMouseButton(0))
        {
            deltaPos = PosReduce(Input.mousePosition, beginDown);
        }

        if( Input.GetMouseButtonUp(0))
        {
            // Marks the drag as ended so Update switches to Release. deltaPos is kept and returned
            // as is.
            isRelase = true;
            tempLength = 0;
            speedY = 1f;
            speedXZ = 1f;
            LastTDSpeed = 0;
            LastLRSpeed = 0;
            turnPos = Vector2.zero;
        }
        return deltaPos;
	}

    
	/// <summary>
	/// Type 1 checks yaw and any other type checks pitch. Movement in the offset's direction is
	/// allowed while the angle is less than the limit past the LastEulur base, or is still on the
	/// other side of that base.
	/// </summary>
	bool Threshold(float offset, int type) {
		if (type == 1) {
			if (offset > 0) {
				if((transform.eulerAngles.y - LastEulur.y)<MAXLR || (transform.eulerAngles.y < LastEulur.y))
					return true;
				else return false;
			} else {
				if((LastEulur.y - transform.eulerAngles.y)<MAXLR || (transform.eulerAngles.y > LastEulur.y))
					return true;
				else return false;
			}
		} else {
			if (offset > 0) {
				if((transform.eulerAngles.x - LastEulur.x)<MAXTD || (transform.eulerAngles.x < LastEulur.x))
					return true;
				else return false;
			} else {
				if((LastEulur.x - transform.eulerAngles.x)<MAXTD || (transform.eulerAngles.x > LastEulur.x))
					return true;
				else return false;
			}
		}
	}

	float CalcuCurSpeed(float x){
		float share = Mathf.Abs(x) / Screen.width;
		return share * share * 0.65f;
	}

	void Release () {
		// Moves ReturnRate of the remaining way each frame, so the return slows as it nears rest.
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, LastQuat , ReturnRate);
    }

	Vector2 PosReduce(Vector2 pos1,Vector2 pos2) {
		float dx = pos1.x - pos2.x;
		float dy = pos1.y - pos2.y;

		// With 1920x1080 and a drag of (1200, -300), the length is about 1237, which is at least
		// 1080. The result is (1200, 300): each part is clamped to ±Screen.width and y is flipped.
		if (Mathf.Sqrt (dx * dx + dy * dy) >= Screen.height * offfset) {
            dx = dx < 0 ? -Mathf.Min(Mathf.Abs(dx), Screen.width) : Mathf.Min(Mathf.Abs(dx), Screen.width);
            dy = dy < 0 ? -Mathf.Min(Mathf.Abs(dy), Screen.width) : Mathf.Min(Mathf.Abs(dy), Screen.width);
            return new Vector2(dx, -dy);
		}
		return Vector2.zero;
	}
}

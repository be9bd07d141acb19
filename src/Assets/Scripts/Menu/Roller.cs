/*
 * Scrolls an object along one axis with inertial flicking. Pressed enables updates and records the
 * pointer, and Dragged adds normalised pointer movement to a speed. Update then moves currentPos
 * by that speed and clamps it. It damps the speed until it falls below a threshold, when the
 * component disables itself unless still held. Vertical rollers move between startY and
 * swipeLimit. Horizontal rollers move between startY and -swipeLimit. In horizontal mode, ySpeed,
 * startY and lastMouseY hold x values.
 */
using UnityEngine;

public class Roller : MonoBehaviour {
	private const float referenceAspect = 16f / 9f;

    [System.Serializable]
    public enum Attitude { Horizontal, Vertical }

    private const float UI_CAM_ORTHO_SIZE = 1f;

	protected Transform tf;
	protected float ySpeed;
    protected float startY;
	public float swipeLimit;

	public Attitude attitude;
	
    protected bool isHeld;
    protected float lastMouseY;
    protected Vector3 currentPos = Vector3.zero;
	
	protected float ySpeedSleepTreshold = 0.005f;
    /// <summary>
    /// Fraction of the screen per pixel. On a 1920-wide horizontal roller, a 96 px drag adds 0.05
    /// to the speed.
    /// </summary>
    protected float normalizeVert = 1f;
	
	/// <summary>
	/// Awake calls Init only if it has not already been called. Calling Init again widens
	/// swipeLimit again.
	/// </summary>
	private bool initialized;
    private float xLimitRescaleFactor;

	void Awake() {
		if (!initialized) Init();
	}
	
	public virtual void Init() {
        tf = transform;

        normalizeVert = 1f / (attitude == Attitude.Vertical ? Screen.height : Screen.width);
		
		// Update stays off until Pressed.
		enabled = false;
		
		float aspect = (float)Screen.width/(float)Screen.height;
		// Example: on a 4:3 screen the difference is about 0.889, which widens only horizontal
		// limits.
		float diff = 2 * Mathf.Abs(referenceAspect - aspect);
		if (attitude == Attitude.Horizontal) {
			swipeLimit += diff;
		}
		
		initialized = true;
	}
	
	public virtual void Pressed() {
		enabled = true;
		
		isHeld = true;
		lastMouseY = attitude == Attitude.Vertical ? Input.mousePosition.y : Input.mousePosition.x;
	}
	
	public virtual void Dragged() {
        if (attitude == Attitude.Vertical) {
            ySpeed += (Input.mousePosition.y - lastMouseY) * normalizeVert;
            lastMouseY = Input.mousePosition.y;
        }
        else {
            ySpeed += (Input.mousePosition.x - lastMouseY) * normalizeVert;
            lastMouseY = Input.mousePosition.x;
        }
	}
	
	public virtual void Released() {
		isHeld = false;
	}
	
	private void Update() {
        if (attitude == Attitude.Vertical) {
            currentPos.y += ySpeed;

            if (currentPos.y >= swipeLimit) {
                currentPos.y = swipeLimit;
                ySpeed = 0;
            }
            else if (currentPos.y <= startY) {
                currentPos.y = startY;
                ySpeed = 0;
            }
            else {
                // Held rollers damp faster. Released, a speed of 0.1 falls below 0.005 after 29
                // frames (0.9^29 is about 0.047).
                ySpeed *= isHeld ? 0.75f : 0.9f;
                if (Mathf.Abs(ySpeed) < ySpeedSleepTreshold) {
                    ySpeed = 0f;
                    // While held, the component stays enabled so later drags keep moving the
                    // roller.
                    enabled = isHeld;
                }
            }
        }
        else {
            currentPos.x += ySpeed;

            // Horizontal content scrolls toward negative x. swipeLimit is the distance to the far
            // end.
            if (currentPos.x <= -swipeLimit) {
                currentPos.x = -swipeLimit;
                ySpeed = 0;
            }
            else if (currentPos.x >= startY) {
                currentPos.x = startY;
                ySpeed = 0;
            }
            else {
                ySpeed *= isHeld ? 0.75f : 0.9f;
                if (Mathf.Abs(ySpeed) < ySpeedSleepTreshold) {
                    ySpeed = 0f;
                    enabled = isHeld;
                }
            }
        }
		
        // The whole currentPos is written, so the other axes take its values (zero by default),
        // not the transform's earlier ones.
        tf.localPosition = currentPos;
	}
	
	/// <summary>
	/// Sets the resting position, which is the x bound in horizontal mode.
	/// </summary>
	public virtual void SetStartY(float pos) {
		startY = pos;
	}
	
	public virtual void SetEndY(float limit) {
		swipeLimit = limit;
	}
	
	/// <summary>
	/// Snaps back to the start and disables updates.
	/// </summary>
	public virtual void Reset() {
        if (attitude == Attitude.Vertical) {
            currentPos.y = startY;
        }
        else {
            currentPos.x = startY;
        }

        tf.localPosition = currentPos;
        enabled = false;
	}
}

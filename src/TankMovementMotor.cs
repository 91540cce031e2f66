/*
 * Drags the tank over the ground: a press that hits the Scene layer records an anchor point, and
 * while the button stays held the tank moves each frame along the anchor-to-pointer direction.
 * Outside the run state nothing moves. Awake attaches a health bar.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TankMovementMotor : MovementMotor
{
	public float walkingSnappyness = 50f;

	public float turningSmoothing = 0.3f;
	public Transform weapons;
	public Transform armors;
	private playerhp playerhp;
	Vector3 downPos;
    bool isDown;
	void Awake()
	{
		
		// The health bar becomes a child lying flat under the tank, turned 90 degrees about X and
		// set 10 units back on local Z.
		this.playerhp = GameObject.Instantiate<playerhp>(Resources.Load<playerhp>("Prefabs/PlayerHp"));
		this.playerhp.transform.SetParent(this.transform,false);
		this.playerhp.transform.localScale = Vector3.one;
		this.playerhp.transform.localPosition = new Vector3(0,0,-10);
        this.playerhp.transform.localEulerAngles = new Vector3(90,0, 0);
	}


	void Start()
	{
		
	}

	void Update()
	{
		// No input is read here, so a release during a pause leaves isDown set until the next
		// release.
		if (UIManager.gameState != UIManager.GameState.run) {
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			return;
		}
		if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)) {
			// Returning in the press frame stops a UI click from setting the anchor below.
			if (EventSystem.current.IsPointerOverGameObject () || (Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId))) {
				return;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (isDown == true)
			{
				isDown = false;
			}
		}
		RaycastHit hitl;
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hitl, Mathf.Infinity, LayerMask.GetMask ("Scene"))) {
			downPos = hitl.point;
            // Putting the anchor at the tank's height keeps the drag direction horizontal.
            downPos.y=transform.position.y;
			isDown = true;
		}
		RaycastHit hit;

		if (isDown && Input.GetMouseButton(0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity, LayerMask.GetMask ("Scene"))) {
			Vector3 dirP = hit.point;
			dirP.y=transform.position.y;

			// Moves along anchor-to-pointer at 50 units per second; a Speed ratio of 1.5 gives 75.
			transform.position += ((dirP-downPos).normalized) * 50 * (UIManager.speedProp > 0 ? MoneyPropConfig.Instance.getMoneyPropByPropName ("Speed").ratio : 1) * Time.deltaTime;

		}
	}

	/// <summary>
	/// Signed angle between two directions, measured after both are projected onto the plane
	/// perpendicular to axis.
	/// </summary>
	private static float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) {
		dirA = dirA - Vector3.Project (dirA, axis);
		dirB = dirB - Vector3.Project (dirB, axis);

		// The cross product gives the sign: with axis up, going from X to Z yields (0,-1,0), so
		// the result is -90.
		float angle = Vector3.Angle (dirA, dirB) * (Vector3.Dot (axis, Vector3.Cross (dirA, dirB)) < 0 ? -1 : 1);

		return angle;
	}
}

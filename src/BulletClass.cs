/*
 * Base behaviour for a projectile. Each frame it moves, either curving toward a target or flying
 * straight, then casts a ray along the path it just travelled so subclasses can react to what it
 * crossed. Subclasses hook in through VirtualStart, VirtualUpdate, Movement and OnRaycastHit2D,
 * and the object destroys itself five seconds after Start.
 */
using UnityEngine;

public class BulletClass : MonoBehaviour {
	GameObject customTargetGameObject;
	
	public int moveSpeed = 40;
	public int currentLevel = 1;
	GameObject targetGameObject;
	Vector3 lastPosition;

	// Use this for initialization
	void Start () {
		Invoke ("OnDestroyBulletGameObjectWithDeadTime", 5);
		lastPosition = transform.position;

		VirtualStart ();

		// A custom target is used only if SetCustomTarget ran before Start; otherwise the shared
		// GameManagerScript target is used.
		if (customTargetGameObject == null) {
			targetGameObject = GameManagerScript.targetGameObject;
		} else {
			targetGameObject = customTargetGameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Movement ();

		// The ray starts at the previous frame's position, points along the motion and always has
		// length 1, whatever distance was covered.
		RaycastHit2D[] hit2Ds = Physics2D.RaycastAll (lastPosition, (transform.position - lastPosition).normalized, 1);

		if (hit2Ds.Length > 0) {
			for (int i = 0; i < hit2Ds.Length; i++) {
				// The flag is true only for the final entry, so a subclass can act once per batch
				// of hits.
				OnRaycastHit2D(hit2Ds[i],(i == hit2Ds.Length - 1));
			}
		}
		lastPosition = transform.position;
		VirtualUpdate ();
	}

	public virtual void VirtualStart()
	{
		
	}

	public virtual void VirtualUpdate()
	{
		
	}

	public virtual void Movement()
	{
		if (targetGameObject != null) {
			Vector3 target = targetGameObject.transform.position;

			// The bullet advances along its current facing first, then turns toward the target by
			// a Slerp factor of 15 times deltaTime, which gives a curved homing path.
			transform.position += transform.right * Time.deltaTime * moveSpeed;

			float angle = Mathf.Atan2 (target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, angle), 15 * Time.deltaTime);
		} else {
			MoveForward ();
		}
	}

	void MoveForward ()
	{
		transform.Translate (new Vector2 (Time.deltaTime * moveSpeed, 0));
	}

	public virtual void OnDestroyBulletGameObjectWithDeadTime ()
	{
		Destroy (gameObject);
	}

	public virtual void OnRaycastHit2D (RaycastHit2D raycastHit2D, bool lastRay)
	{
		
	}

	public virtual void SetCustomTarget (GameObject customTargetGameObject)
	{
		this.customTargetGameObject = customTargetGameObject;
	}
}

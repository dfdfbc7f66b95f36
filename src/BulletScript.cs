/*
 * Player bullet that destroys itself on hitting tagged enemies, after sending them HitToBullet, or
 * on hitting boundary objects, and also whenever the player's jumpOutInNearTime flag is set.
 */
using UnityEngine;

public class BulletScript : BulletClass {
	bool shouldDestroy = false;

	// Use this for initialization
	public override void VirtualStart() {
		base.VirtualStart ();
	}
	
	// Update is called once per frame
	public override void VirtualUpdate() {
		base.VirtualUpdate ();
		if (GameManagerScript.playerScript.jumpOutInNearTime) {
			Destroy (gameObject);
		}
	}

	public override void OnRaycastHit2D (RaycastHit2D raycastHit2D, bool lastRay){
		base.OnRaycastHit2D (raycastHit2D, lastRay);
		if (raycastHit2D.collider.tag == "Enemy" || raycastHit2D.collider.tag == "Obelisk" || raycastHit2D.collider.tag == "DogEnemy" || raycastHit2D.collider.tag == "Mofti") {
			raycastHit2D.transform.gameObject.SendMessage ("HitToBullet");
			Destroy (gameObject);

			shouldDestroy = true;
		} else if (raycastHit2D.collider.tag == "BulletCatcher" || raycastHit2D.collider.tag == "EndOfScene") {
			Destroy (gameObject);

			shouldDestroy = true;
		}
		// shouldDestroy is never reset, so once any hit has matched, every later last-ray call
		// also calls Destroy.
		if (lastRay && shouldDestroy) {
			Destroy (gameObject);
		}
	}
}

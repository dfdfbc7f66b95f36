using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class TileObjectScript : MonoBehaviour {
    public Transform nextPlaceTransform; //the transform that tile is placed there when this tile move completely in x or y
    public bool isVertical;
    public float moveSpeed = -3f;

    // Update is called once per frame
    void Update () {
        if (isVertical) {
            transform.position += new Vector3(0, moveSpeed * Time.deltaTime);
        }
        else {
            transform.position += new Vector3(moveSpeed * Time.deltaTime, 0);
        }
    }

    void OnTriggerExit2D (Collider2D other) {
        if (isVertical) { // moving vertically
            if (other.name == "BulletCatcherTop") {
                transform.position = new Vector2(transform.position.x, nextPlaceTransform.transform.position.y);
            }
        }
        else if (other.name == "EndOfScene") {
            transform.position = new Vector2(nextPlaceTransform.transform.position.x, transform.position.y);
        }
    }

}

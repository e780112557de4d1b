/*
 * Drives a laser enemy. Each physics step a ray cast from its head sets the length of the beam's
 * collider and mesh. Light with enough priority turns the body toward the emitter and raises its
 * star's spin, and a collision with the player group sends a death message. The maxDistance flag
 * and lastHit carry the ray result from one step to the next, so the beam is resized only when
 * that result changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EnemyLaser : LightObject {
    public bool allowChangeOfSizeOFBar;
    public GameObject centerSphere;
    public AnimationRotation rotator;
    public Transform laserLength;

    private CapsuleCollider laserCollider;
    private Collider bodyCollider;

    public Transform headPosition;
    private RaycastHit lastHit;
    private bool maxDistance;

    public float maxLaserLength = 4;
    public float rotationSpeed = 1;
    public Vector3 rotationOfStarHigh = new Vector3(0, 1, 0);
    public Vector3 rotationOfStarLow = new Vector3(0, 0.4f, 0);
    public LayerMask mask = -1;
    public int lightThreshold = 1;

    protected override void Start() {
        base.Start();

        // The laser capsule is the second CapsuleCollider on this object and the body collider
        // comes from child index 1, so the object needs at least two capsules and two children.
        laserCollider = GetComponents<CapsuleCollider>()[1];
        bodyCollider = gameObject.transform.GetChild(1).GetComponent<Collider>();

        Colorize();
        Color starColor = getRealColor();
        centerSphere.GetComponent<Renderer>().material.SetColor("_EmissionColor", starColor);
        centerSphere.GetComponent<Light>().color = starColor;
    }

    protected override void FixedUpdate() {
        base.FixedUpdate();

        Vector3 fwd = headPosition.TransformDirection(Vector3.down);
        Debug.DrawLine(headPosition.position + .1f * headPosition.TransformDirection(Vector3.down), headPosition.position + headPosition.TransformDirection(Vector3.down), Color.blue, 1);

        RaycastHit hit;
        // The ray starts 0.1 units out along the head's local down, reaches at most maxLaserLength
        // and tests only the layers in mask.
        if (Physics.Raycast(headPosition.position + 0.1f * headPosition.TransformDirection(Vector3.down), fwd, out hit, maxLaserLength, mask.value)) {
            Debug.DrawLine(hit.point, hit.point + Vector3.up, Color.green, 1);

            // Resizes after a miss or when the hit point moved more than 0.01 units, so a still
            // target does not rewrite the collider every step.
            if (maxDistance || Vector3.Distance(hit.point, lastHit.point) > 0.01f) {
                SetLaserLength(hit.distance);
            }
            maxDistance = false;

            lastHit = hit;
        } else if (!maxDistance) {
            SetLaserLength(maxLaserLength);
            maxDistance = true;
        }
    }

    protected override void Lighted(Color color, GameObject emetor, int priority) {
        // Below lightThreshold the call is treated as darkness; at or above it the enemy reacts
        // only if its body bounds overlap the emitter collider's bounds.
        if (priority >= lightThreshold) {
            if (bodyCollider.bounds.Intersects(emetor.GetComponent<Collider>().bounds)) {
                // The target keeps this enemy's own height, so the rotation turns only about the
                // vertical axis; Slerp by deltaTime times rotationSpeed covers part of the turn
                // each call.
                Vector3 pos = new Vector3(emetor.transform.position.x, transform.position.y, emetor.transform.position.z);
                Quaternion rotation = Quaternion.LookRotation(pos - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
                rotator.setRotation(rotationOfStarHigh);
            }
        } else {
            Nighted(color, emetor);
        }
    }

    protected override void Nighted(Color color, GameObject emetor) {
        rotator.setRotation(rotationOfStarLow);
    }

    /*
     * Description: Change the size of the laser mechanics and
     * graphic representation
     * Parameter:   float length: Length of the laser
     */
    public void SetLaserLength(float length) {
        // With allowChangeOfSizeOFBar off nothing changes. Otherwise, for length 4 the bar is
        // placed at the head and shifted 2 along its parent's local z, the collider center z
        // becomes 2, its height 4, and the bar's y scale 2.
        if (allowChangeOfSizeOFBar) {
            laserLength.position = headPosition.position;
        laserLength.localPosition += new Vector3(0, 0, length / 2);

        // Collision representation code
        laserCollider.center = new Vector3(laserCollider.center.x, laserCollider.center.y, length / 2);

        // Graphic representation code
        laserLength.localScale = new Vector3(laserLength.localScale.x, length / 2, laserLength.localScale.z);
        laserCollider.height = length;
        }
    }

    private void OnCollisionEnter(Collision col) {
        Debug.Log(this.name + " entered in collision with " + col.gameObject.name);

        if (col.gameObject.tag == "PlayerGroup") {
            ExecuteEvents.Execute<IPlayerMessageTarget>(
                   col.gameObject,
                   null,
                   (x, y) => x.YouAreDead(this.name)
               );
        }
    }
}

using UnityEngine;

public class Weight : MonoBehaviour
{

    public float distanceFromChainEnd = 0.6f;

    /* This method will create the joint to attach this object to the last link in the rope, the 'endRB', passed as a parameter */
    public void ConnectRopeEnd(Rigidbody2D endRB)
    {
        HingeJoint2D joint = gameObject.AddComponent<HingeJoint2D>();

        // Turned off so the offset set below is kept instead of being recomputed from current
        // positions.
        joint.autoConfigureConnectedAnchor = false;
        joint.connectedBody = endRB;
        joint.anchor = Vector2.zero;
        // The weight hangs distanceFromChainEnd below the end link's origin, in that link's local
        // space.
        joint.connectedAnchor = new Vector2(0, -distanceFromChainEnd); // We need to push how much is our weight away from the anchor
    }

}

/*
 * On each physics step, sets the Animator's "move" bool to whether any of the keys Z, S, Q or D is
 * held down.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private Animator anim;
    private int stateMove;
    private KeyCode keyUp = KeyCode.Z;
    private KeyCode keyDown = KeyCode.S;
    private KeyCode keyLeft = KeyCode.Q;
    private KeyCode keyRight = KeyCode.D;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Hashes the parameter name once so that SetBool can take the int each step.
        stateMove = Animator.StringToHash("move");
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Input.GetKey(keyUp) || Input.GetKey(keyDown) || Input.GetKey(keyLeft) || Input.GetKey(keyRight))
        {
            anim.SetBool(stateMove, true);
        }
        else
        {
            anim.SetBool(stateMove, false);
        }
    }
}

/*
 * Scrolls the main texture of a line segment through one cycle when it is launched, and hands off
 * to the next segment so that chained segments run in sequence. The offset advances by speed per
 * second. Past 0.7 of a cycle the next segment is launched; past 1, the offset is set to 0.7 and
 * the segment stops until it is launched again.
 */
using UnityEngine;

public class AnimationMaterialLineCube : MonoBehaviour
{
    public float speed = 3f;
    public bool launch;
    Material mat;

    public bool isEnd;
    public AnimationMaterialLineCube nextLine;

    Renderer rend;
    float delta;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
    }

    private void FixedUpdate()
    {
        if (launch)
        {
            float currentOffset = rend.material.GetTextureOffset("_MainTex").x;
            rend.material.SetTextureOffset("_MainTex", new Vector2(currentOffset + speed * Time.deltaTime, 0));
            delta = delta + speed * Time.deltaTime;

            // With speed 3 the hand-off starts after about 0.23 s, and the flag is set again on
            // every step until the cycle ends at about 0.33 s.
            if (delta > 0.7 && !isEnd)
            {
                try
                {
                    // Any exception, such as a nextLine that was never assigned, is swallowed so
                    // that the last segment simply ends.
                    nextLine.launch = true;
                }
                catch
                {

                }
                
            }
            if (delta > 1f)
            {
                delta = 0f;
                rend.material.SetTextureOffset("_MainTex", new Vector2(0.7f, 0));
                launch = false;
            }
        }
    }
}

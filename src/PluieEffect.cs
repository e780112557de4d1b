/*
 * When a collider tagged Pluie enters its trigger, spawns the effect two units higher, marks its
 * AnimationGoutteDEau as onlyOnce and hides this object's renderer.
 */
using UnityEngine;

public class PluieEffect : MonoBehaviour
{

    public GameObject effect;

    private void OnTriggerEnter(Collider col)
    {


        if (col.CompareTag("Pluie"))
        {
            GameObject go = Instantiate(effect, transform.position + new Vector3( 0,2,0), Quaternion.identity);
            go.GetComponentInChildren<AnimationGoutteDEau>().onlyOnce = true;
            GetComponent<Renderer>().enabled = false;
        }
    }






}

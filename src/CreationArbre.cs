/*
 * Grows a tree of cube prefabs. A root object builds a straight row of cubes along a randomized
 * direction. Each cube may spawn a child root whose own CreationArbre repeats the process with a
 * branching probability lowered by 0.3, so the depth is bounded.
 */
using UnityEngine;

public class CreationArbre : MonoBehaviour
{
    public bool isRoot;
    public int nombreCubesBranchePrincipal;
    public GameObject cube;
    public GameObject cubeRacine;
    public float probaBranche = 0.3f;
    private float scale;
    private Vector3 randomDirection;

    private void Awake()
    {
        if (isRoot)
        {
            // Magnitude of the local scale, e.g. (1,1,1) gives about 1.73; it is reused as the
            // spacing between trunk cubes.
            scale = transform.localScale.magnitude;
            Vector3 randomVector = Random.insideUnitSphere.normalized;
            CreateArbre(probaBranche, scale, randomVector);
        }
    }

    Vector3 getPosCourbe(int pos, float scale)
    {
        // With an integer pos the sine term is 0 up to rounding, so cube i sits i*scale along
        // randomDirection from this object.
        return base.transform.position + randomDirection*Mathf.Sin(pos * Mathf.PI) + scale * pos * randomDirection.normalized;
    }
    
    public void CreateArbre(float proba, float scale, Vector3 globalDirection)
    {
        randomDirection = 0.5f*(globalDirection + transform.localScale.magnitude*Random.insideUnitSphere.normalized);
        // on crée ici tous les cubes pour le tronc de l'arbre
        for (int i = 0; i < nombreCubesBranchePrincipal; i++)
        {
            print(i);
            // on crée le premier cube de base
            GameObject obj = Instantiate(cube, getPosCourbe(i, scale), new Quaternion(), transform);
            if (Random.value < proba)
            {
                // On a une probabilité d'avoir une autre branche qui pourrait pas se créer
                Vector3 newDirection = obj.transform.position + scale * globalDirection;
                GameObject newRoot = Instantiate(cubeRacine, newDirection, new Quaternion(), obj.transform);
                CreationArbre cubeClone = newRoot.GetComponent<CreationArbre>();
                // Each level subtracts 0.3: starting at 0.7 gives 0.4, then 0.1, then -0.2, which
                // Random.value can never be below, so branching stops.
                cubeClone.CreateArbre(proba - 0.3f, scale, globalDirection);
            }
        }
    }
}

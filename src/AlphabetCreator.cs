using System.Collections.Generic;
using UnityEngine;

public class AlphabetCreator : MonoBehaviour
{
    public List<GameObject> alphabet;
    public string text;
    public float espacement = 0.3f;
    public Vector3 direction = new Vector3(1,0,0);
    private int compteur;
    // Start is called before the first frame update
    void Start()
    {
        foreach (char letter in text)
        {
            // The text must hold lowercase letters covered by alphabet: 'a' (97) gives index 0 and
            // 'c' gives 2.
            int num = letter - 97;
            // maintenant tu veux avoir les images de l'alphabet qui correspondent
            compteur++;
            // compteur is incremented first, so the first letter sits one spacing from the origin
            // (0.3 along direction).
            Instantiate(alphabet[num], transform.position + compteur*direction*espacement, Quaternion.identity, transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    
}

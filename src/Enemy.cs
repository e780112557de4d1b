/*
 * Base enemy. Start caches the NavMeshAgent for subclasses, and the virtual Update and Patrol
 * hooks are empty. Touching an object tagged PlayerGroup reloads the current scene.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour {
    protected NavMeshAgent agent;
    public string displayName = "Ennemi basique";

    // Start is called before the first frame update
    protected virtual void Start() {
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    protected virtual void Update() {
    }

    protected virtual void Patrol(List<Object> objets) {
    }

    private void OnCollisionEnter(Collision col) {
        Debug.Log(name + " entered in collision with " + col.gameObject.name);
        if (col.gameObject.tag == "PlayerGroup") {
            Debug.LogWarning("Player has died. He was killed by " + name);
            // Reloading the active scene by build index in Single mode unloads everything else and
            // restarts the level from its saved state.
            int sceneIndex = SceneManager.GetActiveScene().buildIndex;
            SceneManager.LoadScene(sceneIndex, LoadSceneMode.Single);
        }
    }
}

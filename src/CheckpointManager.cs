/*
 * Tracks the player's respawn point. It starts at this object's rigidbody position at ground
 * height and is moved by CheckpointScript, which calls SetAsOldCheckpoint and then
 * SetNewCheckpoint. Each new checkpoint makes every checkpoint recorded before it stop being used.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    private int checkpointIndice;
    public Vector3 currentCheckpoint;
    public CheckpointScript currentCheckPointScript;
    private List<Vector3> oldCheckpoints;
    private List<CheckpointScript> oldCheckPointsScript;

    // Use this for initialization
    private void Start()
    {
        this.oldCheckPointsScript = new List<CheckpointScript>();
        this.oldCheckpoints = new List<Vector3>();
        this.checkpointIndice = 0;
        this.currentCheckpoint = GetComponent<Rigidbody>().position;
        // Only the starting point is flattened to y = 0; positions from SetNewCheckpoint keep
        // their height.
        currentCheckpoint.y = 0;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetNewCheckpoint(CheckpointScript newCheckpoint)
    {
        currentCheckPointScript = newCheckpoint;
        currentCheckpoint = newCheckpoint.transform.position;
        // The new checkpoint is not in the old list yet when this runs, so it is not deactivated.
        for (int i = 0; i < oldCheckPointsScript.Count; i++)
        {
            oldCheckPointsScript[i].stopUsingThisCheckpoint();
        }
    }

    public void SetAsOldCheckpoint()
    {
        this.oldCheckpoints.Add(this.currentCheckpoint);
        if (currentCheckPointScript != null)
        {
            this.oldCheckPointsScript.Add(this.currentCheckPointScript);
        }
        // Counts the checkpoints left behind, and the start position counts as the first.
        this.checkpointIndice++;
    }

    public int GetCheckpointIndice()
    {
        return this.checkpointIndice;
    }
}

/*
 * A bridge block that appears under light. Lighting a block with enough priority removes the
 * bridge's nav obstacle. Darkness kills a player standing on a block that vanishes, or else
 * restores the obstacle.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class PontInvisibleBlock : AppearanceAnimation {

    private PontInvisibleController bridgeController;
    private Collider cubeCollider;
    private GameObject player;

    protected override void Start()
    {
        base.Start();
        bridgeController = GetComponentInParent<PontInvisibleController>();    
        player = GameObject.Find("PlayerGroup");
        cubeCollider = GetComponent<BoxCollider>();
    }

    protected override void Lighted(Color color, GameObject emetor, int priority)
    {
        // The base appearance handling runs first; lightThreshold is the inherited field.
        base.Lighted(color, emetor, priority);

        if (priority >= lightThreshold)
        { 
            bridgeController.setObstacleState(false);
        }
    }

    protected override void Nighted(Color color, GameObject emetor) {
        base.Nighted(color, emetor);

        // Blocks that stay visible in the dark keep the player safe and leave the obstacle as it
        // is. The obstacle comes back only once no block of the bridge is lit.
        if (!isVisibleWhenNighted)
        {
            if (playerOnIt())
                ExecuteEvents.Execute<IPlayerMessageTarget>(player, null, (x, y) => x.YouAreDead("Une chute mortelle dans un puit sans fond..."));
            else if (!System.Array.Exists(bridgeController.GetComponentsInChildren<PontInvisibleBlock>(), block => block.appearanceRate > 0))
                bridgeController.setObstacleState(true);
        }        
    }

    private bool playerOnIt()
    {
        Vector3 closestPoint = cubeCollider.ClosestPointOnBounds(player.transform.position);
        // True when the player's x and z lie within the block's bounds footprint, whatever the
        // height.
        return(closestPoint.x == player.transform.position.x && closestPoint.z == player.transform.position.z);
    }
}

using UnityEngine;
using UnityEngine.EventSystems;

//This interface defines the methods and events the target GameObject will use to react to messages
//sent by the player's attack behavior
public interface IPlayerMessageTarget : IEventSystemHandler
{
	//Callback to handle the player's death
	void YouAreDead(string killer);
    /// <summary>
    /// sceneToLoad is the build index of the scene loaded next.
    /// </summary>
    void EndLevel(int sceneToLoad);

}

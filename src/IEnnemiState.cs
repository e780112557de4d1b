/// <summary>
/// Enemy state contract: an update step plus patrol, stay-position and chase transitions.
/// </summary>
public interface IEnnemiState
{
    void UpdateState();

    void ToPatrollState();
    void ToStayPositionState();
    void ToChasePlayerState();


}

/*
 * Declares one method, which returns the State objects an implementer provides as an array.
 */
namespace RedBlueGames.LiteFSM.Hotfix;

public interface IStateReflector
{
    State[] GetStates();
}

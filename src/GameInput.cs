using UnityEngine;

internal class EmptyMarker
{
}

/**
 * Action gestuelle appliquée au personnage.
 */
public enum Action
{
	waiting,
	still,
	jump,
	move,
	croch,
	winning
}

/// <summary>
/// CompositeInput sums the directions of the inputs it wraps.
/// </summary>
public interface GameInput {
	/**
	 * Donne la direction vers laquelle se déplace le joueur
	 */
	Vector3 GetDirection ();
	
	void recalibrate();
	
	void update();
}

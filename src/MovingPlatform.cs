/*
 * Patrols through positions in order, calling the inherited MoveToward every frame. It moves on to
 * the next point within 0.5 units and wraps back to the first.
 */
using UnityEngine;
using Framework;
using Framework.ActorComponents;

public class MovingPlatform : PhysicsMover {
	
	public Vector3[] positions;
	private int positionIndex = 0;
	
	protected override void CoreStart ()
	{
	}
	
	protected override void CoreUpdate ()
	{
		MoveToward (positions[positionIndex] , 3000, 10f, Vector3.one);
		
		if(Vector3.Distance(transform.position, positions[positionIndex]) < .5f){
			++positionIndex;
			if(positionIndex >= positions.Length){
				positionIndex = 0;
			}
		}
	}
}

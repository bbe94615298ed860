/*
 * Drifts its object along an accelerating path: PositionDirection moves a target point,
 * PositionMult changes PositionDirection, and the object eases halfway toward the target each
 * frame.
 */
using UnityEngine;

public class Floating3D : MonoBehaviour
{
	public Vector3 PositionMult,PositionDirection;
	
    private Vector3 positionTemp = new Vector3(0f,0f,0f);

    private FloatingText floatingtext;
    	
	void Start()
	{
		positionTemp = transform.position;
	}

    void Update()
    {
		
		positionTemp += PositionDirection * Time.deltaTime;		
			
		PositionDirection += PositionMult * Time.deltaTime;
			
		
		transform.position = Vector3.Lerp(transform.position, positionTemp, 0.5f);
    
    }
    
}

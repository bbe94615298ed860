/*
 * On Start, hangs a quad 10 units above its object, laid flat as a child on layer 8, and removes
 * the quad's collider.
 */
using UnityEngine;

public class MiniMapPoint : MonoBehaviour 
{
		public Vector3 Scale = Vector3.one;	

		void Start ()
		{
			GameObject sprite = GameObject.CreatePrimitive(PrimitiveType.Quad);
			sprite.transform.Rotate(new Vector3(90f,0f,0f));
			
			sprite.transform.position = transform.position + (Vector3.up * 10f);
			
			sprite.layer = 8;
			sprite.transform.parent = transform;
		
			if(sprite.GetComponent<Collider>())
				Destroy(sprite.GetComponent<Collider>());
				
		}

		void Update ()
		{
					
		}
}

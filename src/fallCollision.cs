/*
 * Collision handler for the hero. While the hero flies and is not already falling, touching a
 * "plt" object triggers ragdoll, unless the contacting collider of this object is tagged "succes".
 * In that case, during a flip, the touch counts as a landing on the platform top. Enter and stay
 * run the same checks, so ongoing contact is re-tested every physics step.
 */
using UnityEngine;

public class fallCollision : MonoBehaviour {

	public gameManager mainClass;

	void OnCollisionEnter(Collision collision)
	{		
		if(collision.gameObject.tag=="plt" && mainClass.inFly && !mainClass.inFall)
		{
			if(collision.contacts[0].thisCollider.gameObject.tag!="succes")
			{
				mainClass.ragdollOn ();				
			}     
			else
			{
				if(mainClass.inFlip)
				{				
					// A landing needs the platform top to be less than 0.2 above rightStopaHero.
					// With a top of 1.0, a value of 0.85 lands (0.8 < 0.85), but 0.75 does not.
					if (collision.collider.bounds.max.y - 0.2f < mainClass.rightStopaHero.position.y) {						
						mainClass.targetOnGandY = collision.collider.bounds.max.y;
						mainClass.onHandOn ();
					} 
				}
			}		
		}
	}

	void OnCollisionStay(Collision collision)
	{		
		if(collision.gameObject.tag=="plt" && mainClass.inFly && !mainClass.inFall)
		{
			if(collision.contacts[0].thisCollider.gameObject.tag!="succes")
			{
				mainClass.ragdollOn ();
			}			
			else
			{
				if(mainClass.inFlip)
				{				
					if (collision.collider.bounds.max.y - 0.2f < mainClass.rightStopaHero.position.y) {						
						mainClass.targetOnGandY = collision.collider.bounds.max.y;
						mainClass.onHandOn ();
					} 
				}
			}		
		}
	}		
}

/*
 * Slides the player horizontally toward the last clicked point at speed units per second.
 */
using UnityEngine;

public class PlayerMoves : MonoBehaviour
{
    public float speed;

    private bool move;

	private Vector3 target;

	
	void Update ()
	{
        if (Input.GetMouseButtonDown(0))
		{
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Keeping the player's own y and z limits movement to the x axis.
			target.z = transform.position.z;
			target.y = transform.position.y;


			if(this.move == false)
			{
				this.move = true;
			}
        }

		if(this.move == true)
		{
			transform.position = Vector3.MoveTowards(transform.position, target, this.speed * Time.deltaTime);
		}
		
	}
}

/*
 * Casts a ray from the camera through the mouse position and passes the click to a BoxEnemy or
 * Bonus component on the object hit. In the editor, a gizmo draws the cursor and the last hit
 * point.
 */
using UnityEngine;

public class InputControl : MonoBehaviour 
{
	Vector3 mousePosition;
	Vector3 hitPosition;
    public Camera camera;
	
    public void Click()
	{
		mousePosition = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.1f));
		Vector3 farPoint = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 50.0f));
		RaycastHit hit;
		
		// The ray starts at the near point and reaches 15 units, so anything farther away cannot
		// be clicked.
		if (Physics.Raycast(mousePosition, farPoint - mousePosition, out hit, 15.0f))
		{
			hitPosition = hit.point;
			var box = hit.transform.gameObject.GetComponent<BoxEnemy>();
			
			if(box != null)
			{
				box.OnHit();
			}
			
			var bonus = hit.transform.gameObject.GetComponent<Bonus>();
			if(bonus != null)
			{
				bonus.OnGet();
			}
		}
		else
		{
			// On a miss, this stores a point 25 units along the cursor direction, which only the
			// gizmo uses.
			hitPosition = (mousePosition - transform.position).normalized * 25;
		}
	}
	
	void OnDrawGizmos()
	{
	    Vector3 v = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15.0f));
		Gizmos.color = Color.white;
		Gizmos.DrawSphere(v, 0.2f);
		Gizmos.DrawLine(transform.position, (v.normalized - transform.position) * 15.0f);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(hitPosition, 0.2f);
	}
}

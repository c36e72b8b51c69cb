/*
 * Turns the cannon each frame toward the pointer, or toward the meteor-tagged object while
 * Act2QnAMechanic's ancur or tembak flag is set.
 */
using UnityEngine;

public class Act2CanonMechanic : MonoBehaviour
{
	Vector3 diff;
	Rect rect;
	[HideInInspector] public GameObject meteor;

	void Start()
	{
		rect = new Rect(0f, 0f, Screen.width, Screen.height / 3);
		diff = new Vector3(0, 1, 0);
		diff.Normalize();
	}

	void Update()
	{
		meteor = GameObject.FindWithTag("Meteor");

		if (Input.GetMouseButton(0) && !rect.Contains(Input.mousePosition))
		{
			diff = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
		}

		if (Act2QnAMechanic.instance.ancur || Act2QnAMechanic.instance.tembak)
		{
			diff = meteor.transform.position - transform.position;
		}

		diff.Normalize();
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// Atan2 measures from the +x axis, so subtracting 90 aims the local up axis: a target
		// straight above gives 90 - 90 = 0.
		transform.rotation = Quaternion.Euler(0f, 0f, rot_z - 90);
	}
}

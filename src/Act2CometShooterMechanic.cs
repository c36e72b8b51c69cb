/*
 * Fires a missile from the CanonShoot object when this object is clicked outside the bottom third
 * of the screen, then renames the target with a Destroyed suffix; renaming a Comet also sets
 * Act2GameManager's cometWasTouched flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Act2CometShooterMechanic : MonoBehaviour
{
	public static Act2CometShooterMechanic instance;
	[SerializeField] private GameObject missile;
	[SerializeField] private Transform canon;
	public Transform comet;
	Rect rect;

	void Start()
	{
		rect = new Rect(0f, 0f, Screen.width, Screen.height / 3);
		instance = this;
		canon = GameObject.Find("CanonShoot").transform;
	}

	void OnMouseDown()
	{
		// Screen coordinates start bottom-left, so clicks in the bottom third are ignored,
		// matching the cannon's aiming rule.
		if (!rect.Contains(Input.mousePosition))
		{
			StartCoroutine(WaitMissile());
			// The new name stops later clicks on this object from setting the flag again, though
			// the missile still fires.
			if (gameObject.name == "Comet")
			{
				Act2GameManager.instance.cometWasTouched = true;
				gameObject.name = "CometDestroyed";
			}
			if (gameObject.name == "Meteor")
			{
				gameObject.name = "MeteorDestroyed";
			}
			if (gameObject.name == "Starfall")
			{
				gameObject.name = "StarfallDestroyed";
			}
			if (gameObject.name == "MeteorFragment1" || gameObject.name == "MeteorFragment2" || gameObject.name == "MeteorFragment3")
			{
				gameObject.name = "MeteorFragmentDestroyed";
			}
		}
	}

	IEnumerator WaitMissile()
	{
		yield return new WaitForSeconds(0.001f);
		Instantiate(missile, canon.transform.position, canon.transform.rotation);
	}
}

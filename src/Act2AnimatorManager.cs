/*
 * Exposes one animator to other scripts through a static reference set on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Act2AnimatorManager : MonoBehaviour
{
	
	public static Act2AnimatorManager instance;
	public Animator taptoSpaceShipAnimator;
	
    void Start()
    {
		instance = this;

	}

}

/*
 * Copies the scene's diamond material into a static field on Awake.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
	public static Material DiamondMaterial;

	public Material diamondMaterial;

	void Awake()
	{
		DiamondMaterial = diamondMaterial;
	}
}

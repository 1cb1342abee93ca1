using UnityEngine;

public class Spawner : MonoBehaviour
{
	public EnemyWrapper EnemyWrapperPrefab;

	/// <summary>
	/// Places count wrappers at the origin, turned evenly around it, each box at distance on its
	/// wrapper's x axis.
	/// </summary>
	public BoxEnemy[] Spawn(int count, float distance)
	{
		BoxEnemy[] boxes = new BoxEnemy[count];

		for(int i = 0; i < count; i++)
		{
			var wrapper = (EnemyWrapper)Instantiate(EnemyWrapperPrefab, Vector3.zero, Quaternion.Euler(0, i * 360f / count, 0));
			wrapper.Box.transform.localPosition = new Vector3(distance, 0, 0);
			boxes[i] = wrapper.Box;
		}

		return boxes;
	}
}

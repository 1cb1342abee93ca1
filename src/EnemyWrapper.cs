/*
 * SceneControl reads this parent object's rotation for side warnings.
 */
using UnityEngine;

public class EnemyWrapper : MonoBehaviour {

    public BoxEnemy Box;
}

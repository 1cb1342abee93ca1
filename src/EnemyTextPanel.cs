/*
 * Static entry point that spawns floating EnemyText objects from a prefab under the single panel
 * that registered itself in Awake.
 */
using UnityEngine;

public class EnemyTextPanel : MonoBehaviour {

    private static EnemyTextPanel instance;

    public GameObject TextLabelPrefab;

	// Use this for initialization
	void Awake () {
        instance = this;
	}

    /// <summary>
    /// Needs Awake to have run, since it reads instance; the spawned object is configured before it
    /// is parented to the panel.
    /// </summary>
    public static void Show(Vector3 position, string text, float timer = 1) {
        var textObject = (GameObject)Instantiate(instance.TextLabelPrefab, position , Quaternion.identity);
        textObject.GetComponent<EnemyText>().Set(text, timer);
        textObject.layer = 9;
        textObject.transform.parent = instance.transform;
    }
}

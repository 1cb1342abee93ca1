using UnityEngine;

public class EnemyTextPanel : MonoBehaviour {

    private static EnemyTextPanel instance;

    public GameObject TextLabelPrefab;

	// Use this for initialization
	void Awake () {
        // The static Show only works after Awake has run.
        instance = this;
	}

    public static void Show(Vector3 position, string text, float timer = 1) {
        var o = (GameObject)Instantiate(instance.TextLabelPrefab, position , Quaternion.identity);
        o.GetComponent<EnemyText>().Set(text, timer);
        // Layer 9 is set on the root object only, not on its children.
        o.layer = 9;
        o.transform.parent = instance.transform;
    }
}

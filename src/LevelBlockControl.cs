using UnityEngine;

public class LevelBlockControl : MonoBehaviour {
    /// <summary>
    /// Static, so the grid is shared by all instances and outlives scene loads. Rounded positions
    /// outside 0..999 throw IndexOutOfRangeException.
    /// </summary>
    static public GameObject[,] grid = new GameObject[1000, 1000];

    // Use this for initialization
    void Awake() {
        // Caps the whole application at 60 frames per second, not just this object.
        Application.targetFrameRate = 60;
    }


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    public void setGridValue(Vector2 pos, GameObject gameObject) {
        grid[(int)CommonUtilities.roundVec2(pos).x, (int)CommonUtilities.roundVec2(pos).y] = gameObject;
    }
    public GameObject getGridValue(Vector2 pos) {
        return grid[(int)CommonUtilities.roundVec2(pos).x, (int)CommonUtilities.roundVec2(pos).y];
    }

}

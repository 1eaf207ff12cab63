/*
 * Builds a three-value combination gate. Awake picks a random value from 1 to 4 for each of three
 * blocks and pairs it with a hack slot, and other code fills those slots through setHackNum.
 * Update opens the gate the first time all three slots match.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomGate : MonoBehaviour {
    public int GateBlock1;
    public int GateBlock2;
    public int GateBlock3;
    public int HackBlock1;
    public int HackBlock2;
    public int HackBlock3;

    /// <summary>
    /// Awake copies the field values into these lists, so later edits to the public fields are not
    /// seen; only setHackNum changes the values that are compared.
    /// </summary>
    List<int> gateBlockList = new List<int>();
    List<int> gateHackList = new List<int>();
    bool boxhacked = false;
    //UI
    GameObject lightBox;
    GameObject blackMask;

    // Use this for initialization  
    void Awake() {
        GateBlock1 = Random.Range(1, 5); //random 1~4;
        GateBlock2 = Random.Range(1, 5); //random 1~4;
        GateBlock3 = Random.Range(1, 5); //random 1~4;

        gateBlockList.Add(GateBlock1);
        gateBlockList.Add(GateBlock2);
        gateBlockList.Add(GateBlock3);
        gateHackList.Add(HackBlock1);
        gateHackList.Add(HackBlock2);
        gateHackList.Add(HackBlock3);
    }

    // Use this for initialization
    void Start() {
        //light box
        lightBox = GameObject.Find("LightBox");
        if (lightBox == null) {
            Debug.Log("lightBox do not found");
        }

        //blackMask
        blackMask = GameObject.Find("BlackMask");
        if (blackMask == null) {
            Debug.Log("blackMask do not found");
        }
    }

    // Update is called once per frame  
    void Update() {
        if (gateBlockList[0] == gateHackList[0]) {
            if (gateBlockList[1] == gateHackList[1]) {
                // boxhacked makes the opening run once; the child object gets a gravity scale of 2
                // so that it falls.
                if (gateBlockList[2] == gateHackList[2] && boxhacked == false) {
                    lightBox.SetActive(false);
                    blackMask.SetActive(false);

                    transform.Find("PlayerGateOpenObj").GetComponent<Rigidbody2D>().gravityScale = 2f;
                    boxhacked = true;
                }
            }
        }
    }

    #region public function
    /// <summary>
    /// blockNum is 1-based, so block 1 reads index 0.
    /// </summary>
    public int getRandomNum(int blockNum) {
        return gateBlockList[blockNum - 1];
    }

    public void setHackNum(int blockNum, int hackNum) {
        gateHackList[blockNum - 1] = hackNum;
    }
    #endregion
}

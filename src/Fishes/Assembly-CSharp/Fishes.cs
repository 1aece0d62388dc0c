using UnityEngine;

// One fish of the catalogue (GameLogic.fishes, indexed by fishID), filled in the inspector.
// The fish is drawn from parts: part i is a child named partName[i], placed at assetsPositions[i],
// showing sprites[i] at sorting order sortLayer[i]; parts named "...Right" are flipped when
// isMirrored. The bait hangs at mouthPosition.
[System.Serializable]
public class Fishes
{
    public int fishID;
    // 1 to 6, compared with the saved "ActualClimate".
    public int climateNumber;
    // 0: common, 1: rare.
    public int rareness;
    public bool isMirrored;
    public Sprite[] sprites = new Sprite[0];
    public string[] partName = new string[0];
    public Vector3[] assetsPositions = new Vector3[0];
    public int[] sortLayer = new int[0];
    public Vector3 mouthPosition;
}

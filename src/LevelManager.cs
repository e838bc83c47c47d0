using UnityEngine;

/// <summary>
/// The level's manager object; GamePlayManager holds it in lm.
/// </summary>
public class LevelManager : MonoBehaviour {

}

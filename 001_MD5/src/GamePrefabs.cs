/*
 * A scene-wide holder of prefab references assigned in the Unity inspector, reached through a
 * static Instance. Instance is set in Start and the object survives scene loads. Until Start has
 * run, Instance is null, so readers such as Grid's obstacle list must access it only after that.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour {
	public GameObject _bedBasicPrefab;
	public GameObject _bedChicPrefab;
	public GameObject _waterBasicPrefab;
	public GameObject _waterMetallicPrefab;
	public GameObject _waterAutoPrefab;
	public GameObject _foodBasicPrefab;
	public GameObject _foodMetallicPrefab;
	public GameObject _foodAutoPrefab;
	public GameObject _peePrefab;
	public GameObject _pooPrefab;
	public GameObject _ballPrefab;
	public GameObject _hedgehogPrefab;
	public GameObject _duckPrefab;
	public GameObject _frogPrefab;
	public GameObject _bearPrefab;
	public GameObject _foxspPrefab;
	public GameObject _pugPrefab;
	public GameObject _puldoPrefab;
	public GameObject _yorkPrefab;
	/// <summary>
	/// Grid picks boundary obstacles at random from rock 0 to 2 and grass 0, 1 and 4, and casts
	/// each spawned one to IBoundaryObstacle.
	/// </summary>
	public GameObject _rock0Prefab;
	public GameObject _rock1Prefab;
	public GameObject _rock2Prefab;
	public GameObject _grass0Prefab;
	public GameObject _grass1Prefab;
	public GameObject _grass2Prefab;
	public GameObject _grass3Prefab;
	public GameObject _grass4Prefab;
	public GameObject _tree0Prefab;
    public GameObject _tree1Prefab;
    public GameObject _tree2Prefab;
	public GameObject _hydrantPrefab;
	public GameObject _bonePrefab;
	public GameObject _fx_Bubble;
	public GameObject _fx_Water;
	public GameObject _fx_Sick;
	public GameObject _fx_Food;
	public GameObject _fx_Sleep;
	public GameObject _fx_Level;
	public GameObject _fx_Clean;
	public GameObject _fx_DustPrefab;
	public GameObject _desireEffectPrefab;
	public GameObject _flyEffectPrefab;
	public GameObject _fixEffectPrefab;
	public GameObject _pawPrefab;
	public GameObject _xpPrefab;
	public GameObject _gravestonePrefab;

	public static GamePrefabs Instance {
		get;
		private set;
	}
	
	void Start() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}

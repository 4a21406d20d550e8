using UnityEngine;

[AddComponentMenu("RPGM/Dungeon/FloorInfo")]
public class Script_FloorInfo : MonoBehaviour
{
	public bool bClear;
	public int Floor = -1;
	
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			// GM Find
			DungeonScene curScene = (DungeonScene)FindObjectOfType(typeof(DungeonScene));
			if(curScene == null) return;

			curScene.SelectFloor(Floor);
		}
	}
}
